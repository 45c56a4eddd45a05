/*
 * Runs a pop-up notice window through an open, wait-for-click and close sequence, advancing one
 * step per Update. Each public Call method hides all four window objects and shows one. Where it
 * has text, it fills that first. It then plays the open sound, zeroes the window's scale and sets
 * fActive with step 1. Update then grows the window, waits for EndScale and waits for ClickButton.
 * After that it plays the close sound, shrinks the window and waits for EndScale again before
 * clearing fActive. Callers learn that the window has closed by polling IsActive.
 */
using UnityEngine;

public class InfoWndMain : MonoBehaviour {
	// ===
	public GameObject	mask ;
	public GameObject	window01 ;
	public GameObject	window02 ;
	public GameObject	window03 ;
	public GameObject	window04 ;
	public GameObject	windowRoot ;
	
	public TweenScale	windowScale ;
	
	public UILabel	wnd01_txt ;
	public UILabel	wnd02_txt ;
	
	public GameObject	item1 ;
	public GameObject	item2 ;
	
	bool fActive ;
	bool fSound ;
	
	bool fClick ;
	bool fTouch ;
	bool fScale ;
	
	/// <summary>
	/// Step values in use are 1 (start the grow tween), 2 (wait), 10 (wait for a click), 11 (start
	/// the shrink tween), 12 (wait) and 100 (finish). Any other value matches no case and does
	/// nothing.
	/// </summary>
	int step ;
	
	// ===
	void Start () {
	}
	void Update () {
		if( fActive == false ) return ;
		
		switch(step){
		case 1:
			windowScale.from = new Vector3( 0.0f , 0.0f , 0.0f ) ;
			windowScale.to   = new Vector3( 1.0f , 1.0f , 1.0f ) ;
			windowScale.duration = 0.4f ;
			// The same TweenScale serves both directions. Step 11 reassigns from and to the other
			// way round before resetting and playing it again.
			windowScale.Reset();
			windowScale.Play();
			
			fScale = false ;
			// Clearing fClick here drops clicks received before this step. A click during step 2,
			// while the window is still growing, is kept.
			fClick = false ;
			step = 2;
			break ;
		case 2:
			// === ウインドウが開きました.
			if( fScale == false ) break ;
			
			// === ウインドウ、終了入力待ち.
			step = 10;
			break ;
		
		case 10:
			// === ウインドウ、終了入力待ち.
			if( fClick == true ) {
				// インフォウィンドウ、閉じるSE.
				SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_023);
				// A click kept from step 2 is seen here on the first pass, so clicking during the
				// grow tween closes the window as soon as it has opened.
				step = 11;
			} else {
				break ;
			}
			break ;
		case 11:
			windowScale.from = new Vector3( 1.0f , 1.0f , 1.0f ) ;
			windowScale.to   = new Vector3( 0.0f , 0.0f , 0.0f ) ;
			windowScale.duration = 0.4f ;
			windowScale.Reset();
			windowScale.Play();
			
			// fScale is cleared so that step 12 waits for the shrink tween's EndScale, not the
			// leftover true from opening.
			fScale = false ;
			
			step = 12 ;
			break ;
		case 12:
			if( fScale == false ) break ;

			step = 100;
			break ;
		case 100:
			// step stays at 100. Update returns early from then on until a Call method sets
			// fActive and step 1 again.
			fActive = false ;
			break ;
		}
	}

	/**
	*	自分の処理がアクティブかどうか
	*/
	public bool IsActive(){ return fActive ; }
	
	public void ClickButton(){ fClick = true ; }
	public void TouchScreen(){ fTouch = true ; }
	
	/// <summary>
	/// This is the only place fScale becomes true. Steps 2 and 12 stay put until it is called, so
	/// without it the window never finishes opening or closing.
	/// </summary>
	public void EndScale(){
		fScale = true ;
	}
	
	public void WindowReset(){
		// The scale is zeroed at once so the newly shown window is not drawn at full size before
		// step 1 starts the tween. The 0.5 duration set here is replaced by 0.4 in step 1.
		windowRoot.transform.localScale = new Vector3( 0.0f , 0.0f , 0.0f ) ;
		windowScale.from = new Vector3( 0.0f , 0.0f , 0.0f ) ;
		windowScale.to   = new Vector3( 1.0f , 1.0f , 1.0f ) ;
		windowScale.duration = 0.5f ;
		windowScale.Reset();
	}
	/**
	* マスク「あり」
	*/
	public void SetMask(){ mask.SetActive(true); }
	/**
	* マスク「なし」
	*/
	public void CutMask(){ mask.SetActive( false ); }
	/**
	* ウインドウを一旦リセット.
	*/
	public void ClearAllWindow(){
		window01.SetActive( false );
		window02.SetActive( false );
		window03.SetActive( false );
		window04.SetActive( false );
	}
	
	public void CallEpisodeOpen(){
		// プロ案.
		wnd01_txt.text = "新故事\n\n开启了！\n" ;
		
		// インフォウィンドウが、開くSE.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
		
		// === ウインドウ表示スタート.
		ClearAllWindow();
		window01.SetActive( true );
		WindowReset();
		fActive = true ;
		// Calling any Call method while a window is showing restarts the sequence from zero scale
		// with the new window.
		step = 1 ;
	}
	
	// ===
	public void CallSubepisodeOpen(){
		
		// インフォウィンドウが、開くSE.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
		
		// === ウインドウ表示スタート.
		ClearAllWindow();
		window04.SetActive( true );
		WindowReset();
		fActive = true ;
		step = 1 ;
	}
	
	/**
	* スチルオープン
	*/
	public void	CallstillOpen(){
		// プロ案.
		wnd01_txt.text = "获得了\n\n新的插图！\n"  ;
		
		// インフォウィンドウが、開くSE.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
		
		// === ウインドウ表示スタート.
		ClearAllWindow();
		window01.SetActive( true );
		WindowReset();
		fActive = true ;
		step = 1 ;
	}
	
	/**
	* エンディング１　故事10　他の選択肢があったよ.
	*/
	public void	Callending1Open(){
		// プロ案.
		wnd01_txt.text = "第10章故事的\n\n第2个选项\n\n开启了！\n" ;
		
		// インフォウィンドウが、開くSE.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
		
		// === ウインドウ表示スタート.
		ClearAllWindow();
		window01.SetActive( true );
		WindowReset();
		fActive = true ;
		step = 1 ;
	}
	
	/**
	* エンディング２　故事11も他の選択肢があったよ.
	*/
	public void	Callending2Open(){
		// プロ案.
		wnd01_txt.text = "第13章故事的\n\n第2个选项\n\n开启了！\n" ;
		
		// インフォウィンドウが、開くSE.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
		
		// === ウインドウ表示スタート.
		ClearAllWindow();
		window01.SetActive( true );
		WindowReset();
		fActive = true ;
		step = 1 ;
	}
	
	/**
	* 故事クリア表示.
	*/
	public void	CallepisodeClear( int episodeCount ){
		// プロ案.
		if( episodeCount == 0 ){
			// Index 0 gets its own tutorial wording. For other indexes the displayed chapter
			// number is one more than the index, so episodeCount 4 displays 5.
			wnd02_txt.text = "故事１章\n（教学环节）\n「" + KSStaticData.get_story_title_sub( episodeCount ) + "」" ;
		} else {
			wnd02_txt.text = "故事	" + ( episodeCount + 1 ).ToString() + "章\n「" + KSStaticData.get_story_title_sub( episodeCount ) + "」" ;
		}
		
		// EPISODE_CLEAR_BONUS is 0 only at index 0, so index 0 shows item2 and indexes 1 to 14
		// show item1. An index above 14 throws before the window opens.
		if( KSStaticData.get_episode_clear_bonus( episodeCount ) == 0 ){
			item1.SetActive( false );
			item2.SetActive( true );
		} else {
			item1.SetActive( true );
			item2.SetActive( false );
		}
		
		// インフォウィンドウが、開くSE.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
		
		// === ウインドウ表示スタート.
		ClearAllWindow();
		window02.SetActive( true );
		WindowReset();
		fActive = true ;
		step = 1 ;
	}

	/**
	* CGコンプリート
	*/
	public void	CallsubstoryAllClear(){
		// インフォウィンドウが、開くSE.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);

		// === ウインドウ表示スタート.
		ClearAllWindow();
		window03.SetActive( true );
		WindowReset();
		fActive = true ;
		step = 1 ;
	}
	
	
}
