/*
 * One row of the story list. setting fills the row from game data for its story index: title,
 * heart progress, thumbnail, and either the five collection icons or the sub-story button. Update
 * runs a step-driven opening sequence that moves the collection icons, waits for check flags set
 * from outside, and then swaps in the effects and the sub-story button. Each frame it also tints
 * the row and disables its buttons when the list scroll position is far from it. Button clicks are
 * forwarded to the MyPageMain component found by name in Start.
 */
using UnityEngine;

public class StoryCell : MonoBehaviour {
	
	public int index;
	public UISprite background;
	public UILabel titleLabel;
	public UISprite heart;
	public UIButton dateButton;
	public UIButton episodeButton;
	public UISprite thumbnail;
	public GameObject	eft01Root;
	public GameObject	eft02Root;
	public GameObject	collectRoot0;
	public GameObject	collectRoot1;
	public GameObject	collectRoot2;
	public GameObject	collectRoot3;
	public GameObject	collectRoot4;
	public TweenScale tws_subbtn;
	public TweenAlpha twa_eft01;
	public TweenScale tws_eft01;
	public TweenAlpha twa_eft02;
	public TweenScale tws_eft02;
	public TweenPosition twp_col0;
	public TweenPosition twp_col1;
	public TweenPosition twp_col2;
	public TweenPosition twp_col3;
	public TweenPosition twp_col4;
	
	public UISprite sprite_dt;
	public UISprite sprite_ep;
	public UISprite sprite_sb;
	
	public UISprite collection0;
	public UISprite collection1;
	public UISprite collection2;
	public UISprite collection3;
	public UISprite collection4;
	
	public MyPageButton1	button1;
	public MyPageButton2	button2;
	public BoxCollider		buttonsub;
	
	/// <summary>
	/// Thumbnail sprite per story index. The table has 15 entries, so setting reads it only for
	/// indexes below that when a thumbnail is shown.
	/// </summary>
	private string[] THUMBNAIL_NAME = new string[]{	"album_still_01",
													"album_com",
													"album_still_02",
													"album_still_03",
													"album_com",
													"album_com",
													"album_still_04",
													"album_com",
													"album_still_05",
													"album_still_06",
													"album_still_07",
													"album_com",
													"album_com",
													"album_com",
													"album_still_08"};
	
	/// <summary>
	/// 0 means idle, 10 to 12 are the opening-sequence stages, and -1 means the opening has
	/// finished, which IsEndOpen reports.
	/// </summary>
	private int step;
	private int count;
	/// <summary>
	/// Set to 1 or 2 by SetCheckFlag_01 and SetCheckFlag_02 to release the waits in steps 11 and
	/// 12.
	/// </summary>
	private int chkflag = 0;
	/// <summary>
	/// While true, ClickSubstoryButton ignores presses.
	/// </summary>
	private bool	ftutorial = false;
	
	// 外から入る
	private StoryBoxMgr manager = null;
	private MyPageMain	myPageMain;
	
	//　初期化
	private void Start() {
		// The click handlers depend on this lookup, so an object named MyPageMainRoot with a
		// MyPageMain component must exist when the cell starts.
		GameObject obj = GameObject.Find("MyPageMainRoot");
		myPageMain = obj.GetComponent<MyPageMain>();
	}
	
	// 毎フレーム
	private void Update () {
		
		// CallSubstoryOpen sets step to 10. Each stage runs at most once per frame and either
		// advances or waits on chkflag.
		switch( step )
		{
		case 10:
			Debug.Log("xxxxx story cell open substory");
			
			// All five collection tweens are retargeted to the local origin and restarted from
			// their beginning.
			twp_col0.to = new Vector3(0f, 0f, 0f);
			twp_col0.Reset();
			twp_col0.Play();
			twp_col1.to = new Vector3(0f, 0f, 0f);
			twp_col1.Reset();
			twp_col1.Play();
			twp_col2.to = new Vector3(0f, 0f, 0f);
			twp_col2.Reset();
			twp_col2.Play();
			twp_col3.to = new Vector3(0f, 0f, 0f);
			twp_col3.Reset();
			twp_col3.Play();
			twp_col4.to = new Vector3(0f, 0f, 0f);
			twp_col4.Reset();
			twp_col4.Play();
			
			// Clearing the flag means a value left over from an earlier run cannot skip the wait
			// in step 11.
			chkflag = 0;
			step = 11;
			break;
			
		case 11:
			// The sequence stays in step 11 until SetCheckFlag_01 is called.
			if( chkflag != 1 )
			{
				break;
			}
			eft01Root.SetActive(true);
			eft02Root.SetActive(false);
			
			twa_eft01.from = 0f;
			twa_eft01.to = 1f;
			twa_eft01.Reset();
			twa_eft01.Play();
			
			tws_eft01.from = new Vector3(1f, 1f, 1f);
			tws_eft01.to = new Vector3(1.2f, 1.2f, 1.2f);
			tws_eft01.Reset();
			tws_eft01.Play();
			
			step = 12;
			break;
			
		case 12:
			// The sequence waits here until SetCheckFlag_02 is called.
			if( chkflag != 2 )
			{
				break;
			}
			eft01Root.SetActive(false);
			eft02Root.SetActive(true);
			
			twa_eft02.duration = 1f;
			twa_eft02.from = 0f;
			twa_eft02.to = 1f;
			twa_eft02.Reset();
			twa_eft02.Play();
			
			tws_eft02.duration = 1f;
			tws_eft02.from = new Vector3(0f, 0f, 0f);
			tws_eft02.to = new Vector3(1.8f, 1.8f, 1.8f);
			tws_eft02.Reset();
			tws_eft02.Play();
			
			tws_subbtn.duration = 0.5f;
			tws_subbtn.from = new Vector3(0f, 0f, 0f);
			tws_subbtn.to = new Vector3(1f, 1f, 1f);
			tws_subbtn.Reset();
			tws_subbtn.Play();
			
			// This ends in the same layout setting produces for an open sub-story: button visible
			// and collection roots hidden.
			buttonsub.gameObject.SetActive(true);
			buttonsub.enabled = true;
			
			collectRoot0.SetActive( false );
			collectRoot1.SetActive( false );
			collectRoot2.SetActive( false );
			collectRoot3.SetActive( false );
			collectRoot4.SetActive( false );
			
			// サブストーリを消すとき
			Reset();
			
			// A negative step makes IsEndOpen return true and leaves the switch idle.
			step = -1;
			break;
		}
		
		
		// マネージャが設定されていないか、リストが非アクティブなら動かない
		if (!manager)
			return;
		if (!manager.GetActive())
			return;
		
		Vector3 pos = manager.list.transform.localPosition;
		
		// Each row occupies 600 units of list scroll. For example, with index 2 the row is active
		// while pos.y is between 700 and 1700. At 1800 it gets the tinted background and both
		// buttons are disabled.
		if (pos.y < 600 * index - 500 || pos.y > 600 * index + 500) {
			background.color = new Color(1f, 1f, 0.5f, 1f);
			dateButton.isEnabled = false;
			episodeButton.isEnabled = false;
		}
		else {
			background.color = new Color(1f, 1f, 1f, 1f);
			dateButton.isEnabled = true;
			episodeButton.isEnabled = true;
		}
	}
	
	/// <summary>
	/// マネージャをこっちのマネージャに設定し直す
	/// </summary>
	public void reset() {
		// Re-runs setting with the current manager and index, refreshing the row from game data
		// and cancelling any opening sequence.
		setting(manager, index);
	}
	
	/// <summary>
	/// セルの設定
	/// </summary>
	/// <param name='mgr'>
	/// マネージャ
	/// </param>
	/// <param name='idx'>
	/// ストーリーのインデックス
	/// </param>
	public bool setting(StoryBoxMgr mgr, int idx) {
		
		// Resetting step to 0 stops an opening sequence that is in progress.
		step = 0;
		
		index = idx;
		manager = mgr;
		
		Reset();
		
		// 変動的ではないものを設定する
		titleLabel.text = KSStaticData.get_story_title(index);
		
		// 最後かどうか、最後じゃないならハートをセットしてボタンを非アクティブへ
		if (index == GameMgr.Instance.gameData.episodeCount &&
			GameMgr.Instance.gameData.friendshipNowCount < GameMgr.Instance.gameData.friendshipMaxCount ) {
			// The cast avoids integer division. For example, 3 of 5 gives a heart fill of 0.6,
			// whereas integer division would give 0. The episode button stays hidden until the
			// count is full.
			float fillAmount = (float)GameMgr.Instance.gameData.friendshipNowCount / (float)GameMgr.Instance.gameData.friendshipMaxCount;
			heart.fillAmount = fillAmount;
			episodeButton.gameObject.SetActive(false);
		}
		// 最後だったら
		else {
			// Other stories, or a full count, show a complete heart and the episode button.
			heart.fillAmount = 1.0f;
			episodeButton.gameObject.SetActive(true);
		}
		
		// サムネイル設定
		if (GameMgr.Instance.gameData.LF_episode[index] >= 3) {
			// The thumbnail appears only when this story's episode flag is 3 or more.
			thumbnail.gameObject.SetActive(true);
			thumbnail.spriteName = THUMBNAIL_NAME[index];
		}
		else {
			thumbnail.gameObject.SetActive(false);
		}
		
		// サブストーリと出てくるコレクションの設定
		int itemIndex = index * 5;
		// Each story owns five consecutive collectionList slots starting at index * 5. For
		// example, index 2 uses slots 10 to 14. The icons start hidden and are shown only for
		// slots equal to 1.
		collection0.gameObject.SetActive(false);
		collection1.gameObject.SetActive(false);
		collection2.gameObject.SetActive(false);
		collection3.gameObject.SetActive(false);
		collection4.gameObject.SetActive(false);
		
		// サブストーリアイコン
		if (GameMgr.Instance.gameData.LF_subepisode[index] >= 2) {
			// A sub-story flag of 2 or more replaces the collection rows with the sub-story
			// button.
			buttonsub.gameObject.SetActive(true);
			buttonsub.enabled = true;
			
			// コレクション
			collectRoot0.SetActive( false );
			collectRoot1.SetActive( false );
			collectRoot2.SetActive( false );
			collectRoot3.SetActive( false );
			collectRoot4.SetActive( false );
		}
		else {
			buttonsub.gameObject.SetActive(false);
			buttonsub.enabled = false;
			
			// コレクション
			
			collectRoot0.SetActive( true );
			collectRoot1.SetActive( true );
			collectRoot2.SetActive( true );
			collectRoot3.SetActive( true );
			collectRoot4.SetActive( true );
			
			if (GameMgr.Instance.gameData.collectionList[itemIndex] == 1) {
				collection0.spriteName = KSStaticData.get_item_spirte_name(itemIndex);
				collection0.gameObject.SetActive(true);
			}
			if (GameMgr.Instance.gameData.collectionList[itemIndex+1] == 1) {
				collection1.spriteName = KSStaticData.get_item_spirte_name(itemIndex+1);
				collection1.gameObject.SetActive(true);
			}
			if (GameMgr.Instance.gameData.collectionList[itemIndex+2] == 1) {
				collection2.spriteName = KSStaticData.get_item_spirte_name(itemIndex+2);
				collection2.gameObject.SetActive(true);
			}
			if (GameMgr.Instance.gameData.collectionList[itemIndex+3] == 1) {
				collection3.spriteName = KSStaticData.get_item_spirte_name(itemIndex+3);
				collection3.gameObject.SetActive(true);
			}
			if (GameMgr.Instance.gameData.collectionList[itemIndex+4] == 1) {
				collection4.spriteName = KSStaticData.get_item_spirte_name(itemIndex+4);
				collection4.gameObject.SetActive(true);
			}
		}
		
		
		step = 0;
		
		// True only when the sub-story flag is exactly 1. A value of 2 is reported instead through
		// IsSubstoryEnableOpen.
		if( GameMgr.Instance.gameData.LF_subepisode[index] == 1 )
		{
			return true;
		}
		
		return false;
	}
	
	// サブストーリを表示 ////////////////////////////////
	public bool IsSubstoryEnableOpen()
	{
		if( GameMgr.Instance.gameData.LF_subepisode[index] == 2 )
		{
			return true;
		}
		
		return false;
	}
	
	public bool CallSubstoryOpen()
	{
		if( GameMgr.Instance.gameData.LF_subepisode[index] == 2 )
		{
			Debug.Log("xxxxx call substory open");
			// The sequence starts on the next Update, and it starts only when the sub-story flag
			// is exactly 2.
			step = 10;
			return true;
		}
		
		return false;
	}
	
	public void SetCheckFlag_01()
	{
		chkflag = 1;
	}
	public void SetCheckFlag_02()
	{
		chkflag = 2;
	}
	
	// サブストーリボタンを押したとき
	public void ClickSubstoryButton() {
		
		// In tutorial mode the press is swallowed so MyPageMain is not told about it.
		if( ftutorial )
		{
			return;
		}
		
		myPageMain.pushSubstoryButton( gameObject );
	}
	
	// ハートボタン
	public void ClickHeart() {
		// The cell's own GameObject is passed along so MyPageMain can tell which row was pressed.
		myPageMain.pushHeartButton( gameObject );
	}
	
	public bool IsEndOpen() {
		if (step < 0)
			return true;
		
		return false;
	}
	
	// チュートリアル
	public void SetTutorial()
	{
		ftutorial = true;
	}
	public void CutTutorial()
	{
		ftutorial = false;
	}
	
	// リセット
	public void Reset() {
		Debug.Log("xxxxx cell reset " + index);
		
		// Restores the three button sprite names. It is called from setting and at the end of the
		// opening sequence.
		sprite_dt.spriteName = "de-tob1";
		sprite_ep.spriteName = "epib1";
		sprite_sb.spriteName = "B_album1";
	}
}
