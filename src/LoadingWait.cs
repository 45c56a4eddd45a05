// 手動でローディングオブジェクトを操作
public class LoadingWait : UnityEngine.MonoBehaviour
{
	// 各TweenAlpha参照用
	public TweenAlpha blackTween;
	public TweenAlpha charaTween;
	public TweenAlpha logoTween;

	// 各テクスチャ
	public UITexture blackTexture;
	public UITexture charaTexture;
	public UISprite logoTexture;

	// 深度初期値
	public int depth = 200;
	
	// フェード時間
	public float alphaDuration = 0.5f;

	// 広告表示時の座標値
	UnityEngine.Vector3 ifAdPosition = new UnityEngine.Vector3(0.0f, -50.0f, 0.0f);

	// 広告非表示時の座標値
	UnityEngine.Vector3 ifNotAdPosition = new UnityEngine.Vector3(0.0f, -50.0f, 0.0f);

	// 現在の状況
	int state = 0;

	void Start()
	{

	}

	public void CallShow()
	{
		// A repeat call while already showing does nothing, so the fade is not restarted. After a
		// hide, or after OnFinish has set 100 or 101, the call runs again.
		if( state != 1 )
		{
			state = 1;
			if(GameMgrSingleton<GameMgr>.Instance.gameData.adFlag)
			{
				this.transform.localPosition = ifAdPosition;
			}else{
				this.transform.localPosition = ifNotAdPosition;
			}
			this.blackTween.gameObject.SetActive(true);
			this.charaTween.gameObject.SetActive(true);
			this.logoTween.gameObject.SetActive(true);

			// The layers stack as black backdrop, then character, then logo; with the default
			// depth of 200 they get 200, 201 and 202.
			this.blackTexture.depth = this.depth;
			this.charaTexture.depth = this.depth+1;
			this.logoTexture.depth  = this.depth+2;

			this.blackTween.from = 0.0f;
			// The backdrop fades only to 0.5 alpha, while the character and logo fade to full 1.0.
			this.blackTween.to = 0.5f;
			this.blackTween.duration = this.alphaDuration;
			// Reset comes before Play so each tween restarts from the new from value rather than
			// carrying on a previous run.
			this.blackTween.Reset();
			this.blackTween.Play();

			this.charaTween.from = 0.0f;
			this.charaTween.to = 1.0f;
			this.charaTween.duration = this.alphaDuration;
			this.charaTween.Reset();
			this.charaTween.Play();

			this.logoTween.from = 0.0f;
			this.logoTween.to = 1.0f;
			this.logoTween.duration = this.alphaDuration;
			this.logoTween.Reset();
			this.logoTween.Play();
		}
	}

	/// <summary>
	/// True only after OnFinish runs while state is 1; any later CallShow or CallHide makes it
	/// false again.
	/// </summary>
	public bool IsFinishShow()
	{
		return (this.state == 100);
	}

	public void CallHide()
	{
		if( state != 2 )
		{
			state = 2;
			if(GameMgrSingleton<GameMgr>.Instance.gameData.adFlag)
			{
				this.transform.localPosition = ifAdPosition;
			}else{
				this.transform.localPosition = ifNotAdPosition;
			}
			this.blackTween.gameObject.SetActive(true);
			this.charaTween.gameObject.SetActive(true);
			this.logoTween.gameObject.SetActive(true);

			this.blackTexture.depth = this.depth;
			this.charaTexture.depth = this.depth+1;
			this.logoTexture.depth  = this.depth+2;

			// The hide starts from the tween's current alpha, so a hide issued partway through a
			// show fades down from that point instead of jumping.
			this.blackTween.from = this.blackTween.alpha;
			this.blackTween.to = 0.0f;
			this.blackTween.duration = this.alphaDuration;
			this.blackTween.Reset();
			this.blackTween.Play();

			this.charaTween.from = this.charaTween.alpha;
			this.charaTween.to = 0.0f;
			this.charaTween.duration = this.alphaDuration;
			this.charaTween.Reset();
			this.charaTween.Play();


			this.logoTween.from = this.charaTween.alpha;
			this.logoTween.to = 0.0f;
			this.logoTween.duration = this.alphaDuration;
			this.logoTween.Reset();
			this.logoTween.Play();
		}
	}
	
	public bool IsFinishHide()
	{
		return (this.state == 101);
	}


	/// <summary>
	/// Turns the running phase into a finished one: 1 becomes 100, and 2 deactivates the three
	/// objects and becomes 101. In any other state it does nothing, so a second call after
	/// finishing is ignored.
	/// </summary>
	public void OnFinish()
	{
		if( this.state == 1 )
		{	
			this.state = 100;
		}else if( this.state == 2 ){
			this.blackTween.gameObject.SetActive(false);
			this.charaTween.gameObject.SetActive(false);
			this.logoTween.gameObject.SetActive(false);
			this.state = 101;
		}
	}
}
