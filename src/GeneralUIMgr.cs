/*
 * Controls the header and footer bars of the shared UI and places one iMobile ad view on screen.
 * Start caches the box colliders under header and footer and hides both bars, so later
 * SetVisibleHeader and SetVisibleFooter calls switch each bar and its touch areas together. ShowAD
 * first checks the ad flag in game data. It then either re-shows the view it already created, or
 * works out a position from the screen size and density and creates a banner or icon view for iOS
 * or Android. isCreate and iMobileViewId carry that view across calls, and Update writes the
 * active and ad flag state to the debug text each frame.
 */
using UnityEngine;
using LitJson;

public class GeneralUIMgr : SingletonMonoBehaviour<GeneralUIMgr> {
	
	public enum ADType{
		BANNER = 1,
		OVERLAY = 2,
		ICON = 3
	}
	
	//-----------
	// DEFINE
	//-----------
	private const int IMOBILE_ID_DEFAULT = -1;
	
	// ステータスID
	public enum StatusID{
		SYSTEM_ERROR = -1,  // システムエラー(データ取り込みを行わずお勧めを非表示)
		PARAM_ERROR = 0,    // パラメータエラー(データ取り込みを行わずお勧めを非表示)
		SUCCESS = 1         // 成功
	}
	//-----------
	// MEMBER
	//-----------
	// PUBLIC
	public GameObject header;
	public GameObject footer;
	
	// PRIVATE
	private ADType adType = ADType.BANNER;
	private string DEBUG_AD_URL = "http://dev.adserver.example/api/getadsinfo/?";
	private string RELEASE_AD_URL = "http://adserver.example/api/getadsinfo/?";
	
	private int NORMAL_WIDTH = 720;
	private int NORMAL_HEIGHT = 1280;
	private int BANNER_HEIGHT = 50;
	private int ICON_HEIGHT = 100;
	
	/// <summary>
	/// Holds -1 until a create call returns another id; ShowAD uses this to decide whether a view
	/// still has to be created.
	/// </summary>
	private int iMobileViewId = IMOBILE_ID_DEFAULT;
	private int iMobile_iOS_publisherId = 0;
	private int iMobile_iOS_mediaId = 0;
	private int iMobile_iOS_spotId = 0;
	private int iMobile_Android_publisherId = 0;
	private int iMobile_Android_mediaId = 0;
	private int iMobile_Android_spotId = 0;
	
	/// <summary>
	/// Set when ShowAD creates or shows a view and cleared by HideAD; it is only read for the log
	/// and the debug text.
	/// </summary>
	private bool active = false;

	//debugger用
	private string debuglog = string.Empty;
	/// <summary>
	/// Filled in Start; while these are null the SetVisible methods do nothing, so calls made
	/// before Start have no effect.
	/// </summary>
	private BoxCollider[] headerChild;
	private BoxCollider[] footerChild;

	/// <summary>
	/// Becomes true once a create call has returned an id other than -1; from then on ShowAD only
	/// re-shows that view.
	/// </summary>
	private bool isCreate = false;

	//-------------
	// Unity標準処理
	//-------------
	void Awake(){
		// ここでシングルトン初期化チェックを行う
		base.Awake();
	}

	void OnDestroy () {
		// シングルトン用処理
		onDestory();
	}

	// Use this for initialization
	public void Start(){
		headerChild = header.GetComponentsInChildren<BoxCollider>();
		footerChild = footer.GetComponentsInChildren<BoxCollider>();

		// Both bars start hidden with their colliders disabled, so nothing under them receives
		// touches until they are shown.
		SetVisibleHeader(false);
		SetVisibleFooter(false);
	}

	public void SetVisibleHeader(bool flag)
	{
		if(headerChild != null)
		{
			foreach(BoxCollider child in headerChild)
			{
				child.enabled = flag;
			}
			header.SetActive(flag);
		}
	}

	public void SetVisibleFooter(bool flag)
	{
		if(footerChild != null)
		{
			foreach(BoxCollider child in footerChild)
			{
				child.enabled = flag;
			}
			footer.SetActive(flag);
		}
	}

	public void pushShopButton()
	{
		// The flag is set in game data before the item shop is requested; PopupMgr drops the
		// request if a transition is running outside the MiniGame and SkinShip scenes.
		GameMgrSingleton<GameMgr>.Instance.gameData.buyStarFlag = true;
		SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.ITEM_SHOP);
	}

	//adが表示されているかをチェックし返す
	public bool isActiveHeader(){
		if(header != null){
			// Uses activeInHierarchy, so a bar whose parent is inactive reports false even if its
			// own active flag is set.
			return header.activeInHierarchy;
		}else{
			return false;
		}
	}
	
	//adが表示されているかをチェックし返す
	public bool isActiveFooter(){
		if(footer != null){
			return footer.activeInHierarchy;
		}else{
			return false;
		}
	}
	

	public void ShowAD(ADType type){
		// With ads turned off in game data, any existing view is hidden and no view is created.
		if(!GameMgrSingleton<GameMgr>.Instance.gameData.adFlag){
			HideAD();
			return;
		}

		// A view that was created is reused by id; the type argument has no effect once a view
		// exists.
		if(isCreate){
			iMobile.showIMobileAdView(iMobileViewId);
			active = true;
		}else if(iMobileViewId == IMOBILE_ID_DEFAULT){
			Debug.Log("【GeneralUIMgr】ShowAD");
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				if(type == ADType.BANNER){
					float x = 0f;
					float y = 0f;
					float w = (float)Screen.width;
					float h = (float)Screen.height;
					float banH = 149f;
					
					// On high-density screens every value is halved, e.g. 1536x2048 with banH 149
					// becomes 768x1024 with banH 74.5.
					if(Screen.dpi > 200){
						w /= 2;
						h /= 2;
						banH /= 2;
					}
					
					// Centres a span 320 wide: with w 768, x = 384 - 160 = 224.
					x = w / 2 - 320 / 2;
					
					// banH is scaled by the full screen height over 1280; with height 2048 and
					// banH 74.5 this gives 119.2, gosa 84.6 and y = 1024 - 84.6 = 939.4, truncated
					// to 939 when passed.
					banH *= (float)Screen.height / NORMAL_HEIGHT;
					float gosa = banH / 2 + 25;
					y = h - gosa;

					iMobileViewId = iMobile.createIMobileAdView_iOS(
						iMobile_iOS_publisherId,
						iMobile_iOS_mediaId,
						iMobile_iOS_spotId,
						(int)x,
						(int)y,
						GameMgrSingleton<GameMgr>.Instance.DEBUG_AD_FLAG
					);
					
					active = true;
				}
				else if(type == ADType.ICON){
					int y = 0;
					// On screens taller than 1280 the icon row sits 100 above the bottom of a
					// 1280-high area centred vertically (height 1600 gives y = 800 + 540 = 1340);
					// otherwise it sits 100 above the screen bottom.
					if(Screen.height > NORMAL_HEIGHT){
						y = Screen.height / 2 + (NORMAL_HEIGHT/2 - ICON_HEIGHT);
					}else{
						y = Screen.height - ICON_HEIGHT;
					}
					int x = 0;
					// x centres a 720-wide area on wider screens and w is capped at 720, so a
					// screen 1080 wide gives x 180 and w 720.
					if(Screen.width > NORMAL_WIDTH){
						x = Screen.width / 2 - NORMAL_WIDTH/2;
					}
					int w = NORMAL_WIDTH;
					if(Screen.width < NORMAL_WIDTH){
						w = Screen.width;
					}
					iMobileIconParams_iOS param = new iMobileIconParams_iOS();
					param.iconNumber = 4;
					iMobileViewId = iMobile.createIMobileAdIconView_iOS(
						iMobile_iOS_publisherId,
						iMobile_iOS_mediaId,
						iMobile_iOS_spotId,
						x,
						y,
						w,
						ICON_HEIGHT,
						param,
						GameMgrSingleton<GameMgr>.Instance.DEBUG_AD_FLAG
					);
					
					active = true;
				}
			}
			else if(Application.platform == RuntimePlatform.Android){
				if(type == ADType.BANNER){
					int density = DisplayMetricsAndroid.DensityDPI;
					float dencityRatio = 0f;
					
					// The DPI bucket picks the ratio that pixel sizes are divided by; e.g. 480 dpi
					// is past 320 and gives 3.0.
					if (density <= 120){
						//ldpi
						dencityRatio = 0.75f;
					}else if (density <= 160){
						//mdpi
						dencityRatio = 1.0f;
					}else if (density <= 213){
						//tvdpi
						dencityRatio = 1.33f;
					}else if (density <= 240){
						//hdpi
						dencityRatio = 1.5f;
					}else if (density <= 320){
						//xhdpi
						dencityRatio = 2.0f;
					}else {
						//xxhdpi & xxxhdpi
						dencityRatio = 3.0f;
					}
					
					float y = 0f;
					// Worked example for 1080x1920 at ratio 3: height ratio 1.5, banH 223.5, gosa
					// = 223.5 / 3 / 2 + 25 = 62.25, y = 640 - 62.25 = 577.75, and x = 180 - 160 =
					// 20.
					float height = (float)Screen.height/NORMAL_HEIGHT;
					float banH = 149f*height;
					float gosa = banH/dencityRatio/2 + 25;
					y = Screen.height/dencityRatio - gosa;
					
					float x = 0f;
					
					x = (Screen.width / dencityRatio / 2) - 160;
					// 共通広告表示Andoroid
					iMobileViewId = iMobile.createIMobileAdView_Android(iMobile_Android_mediaId,iMobile_Android_spotId,(int)x,(int)y);
					
					active = true;
				}else if(type == ADType.ICON){
					int y = 0;
					
					float density = Screen.dpi;
					// Uses Screen.dpi over 160 rather than the bucket ratio; the icon height 57 is
					// scaled up by it, and position and size are divided back by it. At 320 dpi on
					// 720x1280: rate 2, iconHeight 114, y = 1166 / 2 = 583, w 360, h 57, and x
					// stays 0.
					float rate = density/160;
					float iconHeight = 57f*rate;
					float floatY;
					if(Screen.height > NORMAL_HEIGHT){
						floatY = (Screen.height / 2f) + (NORMAL_HEIGHT/2f - iconHeight);
						y = (int)(floatY/rate);
					}else{
						floatY = (Screen.height - iconHeight);
						y = (int)(floatY/rate);
					}
					int x = 0;
					int w = 0;
					if(Screen.width > NORMAL_WIDTH){
						w = (int)(NORMAL_WIDTH/rate);
					}else{
						w = (int)(Screen.width/rate);
					}
					int h = (int)(iconHeight/rate);
					
					iMobileIconParams_Android param = new iMobileIconParams_Android();
					param.iconNumber = 4;
					iMobileViewId = iMobile.createIMobileAdIconView_Android(iMobile_Android_mediaId,iMobile_Android_spotId,x,y,w,h,param);
					
					active = true;
				}
			}

			// isCreate only becomes true if the create call returned a real id; otherwise the next
			// ShowAD tries to create the view again.
			if(iMobileViewId != IMOBILE_ID_DEFAULT){
				isCreate = true;
			}
		}
	}
	
	public void HideAD(){
		Debug.Log("HideAD : active = " + active);
		// The view stays created; a later ShowAD re-shows it by this id instead of creating a new
		// one.
		iMobile.hideIMobileAdView(iMobileViewId);
		active = false;
	}
	
	void Update(){
		// Rewrites the debug text every frame with the active flag and the ad flag from game data.
		string text =  "GU active=" + active + "/adflag=" + GameMgrSingleton<GameMgr>.Instance.gameData.adFlag;
		GameMgrSingleton<GameMgr>.Instance.setDebugText(text);
	}
}
