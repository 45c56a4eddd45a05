/*
 * Owns one instance of each popup prefab, loaded under root in Start, and switches which one is
 * visible. Outside the MiniGame and SkinShip scenes, CallPopup and RemovePopup start a fade out
 * and set state. Update then waits until FadeEnd is called, swaps the popups while the screen is
 * covered, fades back in and returns to state 0. In those two scenes the swap happens at once.
 * Popups are driven by SendMessage with InitPopup, ReleasePopup or a caller-given method, and a
 * registered listener receives OnPopupRemoveEvent after a removal.
 */
using UnityEngine;

public class PopupMgr : SingletonMonoBehaviour<PopupMgr> {

	/// <summary>
	/// Values double as indices into popupArray; the ten entries before POPUP_MAX fill its ten
	/// slots, and POPUP_MAX means nothing is shown.
	/// </summary>
	public enum PopupID{
		ALBUM,         //アルバム
		ITEM_BOX,      //アイテムボックス
		ITEM_SHOP,      //アイテムショップ
		OPTION,         //オプション
		LOGIN_MAIN, // ログインプレゼント
		SHOP_ITEM, // アイテムマーケット
		SHOP_STAR, // スターマーケット
		ITEM_BOX_2,

		ERROR_DIALOG,
		SAMPLE_MESSAGE_BOX,

		POPUP_MAX, //最大ポップアップ数
	}

	/// <summary>
	/// Argument passed with the extra SendMessage in the three-argument CallPopup.
	/// </summary>
	public class SendData{
		public int[] nums;
		public string str = string.Empty;
		public SendData(int[] n, string s){
			nums = n;
			str = s;
		}
	}

	public GameObject root;

	public UITexture fade;

	public TweenAlpha fadeAlpha;

	/// <summary>
	/// Indexed by PopupID; a slot left null makes CallPopup ignore that ID.
	/// </summary>
	private GameObject[] popupArray = new GameObject[10];
	private PopupID nowID = PopupID.POPUP_MAX;
	private MonoBehaviour listener;
	/// <summary>
	/// 0 is idle, 1 fades out to open a popup, 2 does the same with an extra message, 3 fades in,
	/// and 4 fades out to close; Update advances it.
	/// </summary>
	private int state;

	/// <summary>
	/// Set by FadeEnd and cleared before each new fade, so each state waits for its own tween.
	/// </summary>
	private bool fadeEndFlag;
	private PopupID nextPopupID;
	private string methodName = string.Empty;
	private SendData sendData;

	void Awake () {
		// ここでシングルトン初期化チェックを行う
		base.Awake();
	}
	
	// Use this for initialization
	void Start () {

		// The fade overlay stays hidden until the first transition.
		fadeAlpha.gameObject.SetActive(false);

		// Prefab取得でインスタンス作成します
		GameObject obj1 = (GameObject)GameObject.Instantiate(Resources.Load("System/AlbumMain"));
		obj1.transform.parent = root.transform;
		obj1.transform.localPosition = new Vector3(0f,0f,0f);
		obj1.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.ALBUM] = obj1;

		GameObject obj2 = (GameObject)GameObject.Instantiate(Resources.Load("System/ItemBox"));
		obj2.transform.parent = root.transform;
		obj2.transform.localPosition = new Vector3(0f,0f,0f);
		obj2.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.ITEM_BOX] = obj2;
		
		GameObject obj3 = (GameObject)GameObject.Instantiate(Resources.Load("System/ItemShopMain"));
		obj3.transform.parent = root.transform;
		obj3.transform.localPosition = new Vector3(0f,0f,0f);
		obj3.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.ITEM_SHOP] = obj3;
		
		GameObject obj4 = (GameObject)GameObject.Instantiate(Resources.Load("System/OptionMain"));
		obj4.transform.parent = root.transform;
		obj4.transform.localPosition = new Vector3(0f,0f,0f);
		obj4.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.OPTION] = obj4;
		
		GameObject obj5 = (GameObject)GameObject.Instantiate(Resources.Load("System/LoginMain"));
		obj5.transform.parent = root.transform;
		obj5.transform.localPosition = new Vector3(0f,0f,0f);
		obj5.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.LOGIN_MAIN] = obj5;

		GameObject obj6 = (GameObject)GameObject.Instantiate(Resources.Load("System/ShopItemMain"));
		obj6.transform.parent = root.transform;
		obj6.transform.localPosition = new Vector3(0f,0f,0f);
		obj6.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.SHOP_ITEM] = obj6;

		GameObject obj7 = (GameObject)GameObject.Instantiate(Resources.Load("System/ShopStarMain"));
		obj7.transform.parent = root.transform;
		obj7.transform.localPosition = new Vector3(0f,0f,0f);
		obj7.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.SHOP_STAR] = obj7;

		GameObject obj8 = (GameObject)GameObject.Instantiate(Resources.Load("System/ItemBox2"));
		obj8.transform.parent = root.transform;
		obj8.transform.localPosition = new Vector3(0f,0f,0f);
		obj8.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.ITEM_BOX_2] = obj8;


		GameObject obj9 = (GameObject)GameObject.Instantiate(Resources.Load("System/ErrorDialog"));
		obj9.transform.parent = root.transform;
		obj9.transform.localPosition = new Vector3(0f,0f,0f);
		obj9.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.ERROR_DIALOG] = obj9;
		
		GameObject obj10 = (GameObject)GameObject.Instantiate(Resources.Load("System/Sample/SampleMessageBox"));
		obj10.transform.parent = root.transform;
		obj10.transform.localPosition = new Vector3(0f,0f,0f);
		obj10.transform.localScale = new Vector3(1f,1f,1f);
		popupArray[(int)PopupID.SAMPLE_MESSAGE_BOX] = obj10;
		
		// All popups start inactive; InitPopup is only sent when one is opened.
		foreach(GameObject obj in popupArray)
		{
			if(obj != null)
			{
				obj.SetActive(false);
			}
		}
	}

	void OnDestroy () {
		foreach(GameObject obj in popupArray)
		{
			Destroy(obj);
		}

		// シングルトン用処理
		onDestory();
	}
	
	// Update is called once per frame
	void Update () {

		// The swap happens only after the fade out ends, while the overlay fully covers the
		// screen.
		if(state == 1)
		{
			if(fadeEndFlag)
			{
				RemovePopupRun();

				popupArray[(int)nextPopupID].SetActive(true);
				popupArray[(int)nextPopupID].SendMessage("InitPopup");

				nowID = nextPopupID;
				
				fadeEndFlag = false;
				FadeIn();
				state = 3;

			}
		}
		else if(state == 2)
		{
			if(fadeEndFlag)
			{
				RemovePopupRun();

				popupArray[(int)nextPopupID].SetActive(true);
				popupArray[(int)nextPopupID].SendMessage("InitPopup");
				// Sent after InitPopup, so the data reaches a freshly initialised popup.
				popupArray[(int)nextPopupID].SendMessage(methodName, sendData);

				nowID = nextPopupID;
				
				fadeEndFlag = false;
				FadeIn();
				state = 3;
				
			}
			
		}
		else if(state == 3)
		{
			if(fadeEndFlag)
			{
				// State returns to idle only after the fade in ends, so IsReady and new requests
				// wait for the whole transition.
				state = 0;

				fadeEndFlag = false;
				fadeAlpha.gameObject.SetActive(false);
			}
		}
		else if(state == 4)
		{
			if(fadeEndFlag)
			{
				RemovePopupRun();

				if(listener != null)
				{
					// DontRequireReceiver lets a listener without this handler ignore the message.
					listener.SendMessage("OnPopupRemoveEvent", SendMessageOptions.DontRequireReceiver);
				}
				
				fadeEndFlag = false;
				FadeIn();
				state = 3;
				
			}
		}
	}

	public bool IsReady()
	{
		return (state == 0)? true : false;
	}

	public void CallPopup(PopupID nextID)
	{
		// In these two scenes no fade is used and the swap happens immediately, whatever the
		// state.
		if(Application.loadedLevelName == "MiniGame" || Application.loadedLevelName == "SkinShip")
		{
			// Asking for the popup already shown, or for an ID with no instance, does nothing.
			if(nowID != nextID && popupArray[(int)nextID] != null){
				RemovePopupRun();

				popupArray[(int)nextID].SetActive(true);
				popupArray[(int)nextID].SendMessage("InitPopup");

				nowID = nextID;
			}
		}
		else if(state == 0)
		{
			// Only accepted when idle; otherwise the request is dropped, not queued.
			if(nowID != nextID && popupArray[(int)nextID] != null){
				fadeEndFlag = false;
				state = 1;
				nextPopupID = nextID;
				FadeOut();
			}
		}
	}
	
	public void CallPopup(PopupID nextID, string methodName_, SendData data_)
	{
		if(Application.loadedLevelName == "MiniGame" || Application.loadedLevelName == "SkinShip")
		{
			if(nowID != nextID && popupArray[(int)nextID] != null){
				RemovePopupRun();
				
				popupArray[(int)nextID].SetActive(true);
				popupArray[(int)nextID].SendMessage("InitPopup");
				popupArray[(int)nextID].SendMessage(methodName_, data_);
				
				nowID = nextID;
			}	
		}
		else if(state == 0)
		{
			if(nowID != nextID && popupArray[(int)nextID] != null){
				fadeEndFlag = false;
				state = 2;
				nextPopupID = nextID;
				methodName = methodName_;
				// The method name and data are held until Update handles state 2.
				sendData = data_;
				FadeOut();
			}
		}
	}
	
	public void RemovePopup()
	{
		// With albumToShopFlag set, closing returns to the album instead; the flag itself is not
		// changed here.
		if(GameMgrSingleton<GameMgr>.Instance.gameData.albumToShopFlag)
		{
			CallPopup(PopupID.ALBUM);
			return;
		}
		if(Application.loadedLevelName == "MiniGame" || Application.loadedLevelName == "SkinShip")
		{
			RemovePopupRun();
			if(listener != null)
			{
				listener.SendMessage("OnPopupRemoveEvent", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if(state == 0)
		{
			// State 4 closes without opening another popup; the listener is told in Update after
			// the fade out.
			state = 4;
			FadeOut();
		}
	}

	public void ChangeSceneReset()
	{
		// Hides any popup at once, without a fade and without changing state.
		RemovePopupRun();
	}

	public void SetListener(MonoBehaviour obj)
	{
		this.listener = obj;
	}

	public PopupID GetPopupIDNow(){
		return nowID;
	}
	
	void RemovePopupRun()
	{
		// With nothing shown this does nothing; otherwise ReleasePopup goes to the active popup
		// and every popup is deactivated, not only the current one.
		if(nowID != PopupID.POPUP_MAX)
		{
			if(popupArray[(int)nowID] != null && popupArray[(int)nowID].activeInHierarchy){
				popupArray[(int)nowID].SendMessage("ReleasePopup", SendMessageOptions.DontRequireReceiver);
			}
			foreach(GameObject obj in popupArray)
			{
				if(obj != null){
					obj.SetActive(false);
				}
			}
			nowID = PopupID.POPUP_MAX;
		}
	}
	

	
	void FadeIn(){
		fadeAlpha.gameObject.SetActive(true);
		fadeAlpha.from = 1f;
		fadeAlpha.to = 0f;
		// Reset is called before Play so each fade starts over from the new from and to values.
		fadeAlpha.Reset();
		fadeAlpha.Play();
	}
	
	void FadeOut(){
		fadeAlpha.gameObject.SetActive(true);
		fadeAlpha.from = 0f;
		fadeAlpha.to = 1f;
		fadeAlpha.Reset();
		fadeAlpha.Play();
	}
	/// <summary>
	/// Only sets the flag, which Update acts on in a later frame; until this is called after a
	/// fade, the transition never completes and state stays nonzero.
	/// </summary>
	public void FadeEnd(){
		fadeEndFlag = true;
	}
}
