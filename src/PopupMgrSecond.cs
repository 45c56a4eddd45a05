using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class PopupMgrSecond : SingletonMonoBehaviour<PopupMgrSecond>
{
	public enum PopupID
	{
		EXIT_GAME = 0,
		TWITTER = 1,
		POPUP_MAX,
	}

	public class SendData
	{
		public int[] nums;
		public string str = string.Empty;
		
		public SendData(int[] n, string s)
		{
			nums = n;
			str = s;
		}
	}

	public GameObject root;
	
	public UITexture fade;
	public TweenAlpha fadeAlpha;

	private GameObject[] popupArray = new GameObject[(int)PopupID.POPUP_MAX];

	private MonoBehaviour listener;
	
	private PopupID nowID = PopupID.POPUP_MAX;
	
	private int state;
	private bool fadeEndFlag;
	private PopupID nextPopupID;

	private string methodName = string.Empty;
	private SendData sendData;
	
	private void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	void Start ()
	{
		fadeAlpha.gameObject.SetActive(false);
	
		GameObject obj;
		obj = (GameObject)Instantiate( Resources.Load( "System/ExitWindow" ) );
		obj.transform.parent = root.transform;
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		popupArray[(int)(PopupID.EXIT_GAME)] = obj;

		obj = (GameObject)Instantiate( Resources.Load("System/TweetMain" ) );
		obj.transform.parent = root.transform;
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		popupArray[(int)(PopupID.TWITTER )] = obj;
		
		foreach ( GameObject popup in popupArray )
		{
			if ( popup != null )
			{
				popup.SetActive( false );
			}
		}
	}

	private void OnDestroy()
	{
		foreach ( GameObject popup in popupArray )
		{
			Destroy ( popup );
		}
		
		onDestory();
	}

	// Update is called once per frame
	void Update()
	{
		if ( state == 1 )
		{
			if ( fadeEndFlag == true )
			{
				RemovePopupRun();
				popupArray[(int)(nextPopupID)].SetActive( true );
				popupArray[(int)(nextPopupID)].SendMessage("InitPopup");
				nowID = nextPopupID;
				fadeEndFlag = false;
				FadeIn();
				state = 3;
			}
		}
		else if ( state == 2 )
		{
			if ( fadeEndFlag == true )
			{
				RemovePopupRun();
				popupArray[(int)(nextPopupID)].SetActive( true );
				popupArray[(int)(nextPopupID)].SendMessage("InitPopup");
				popupArray[(int)(nextPopupID)].SendMessage(methodName, sendData);
				nowID = nextPopupID;
				fadeEndFlag = false;
				FadeIn();
				state = 3;
			}
		}
		else if ( state == 3 )
		{
			if ( fadeEndFlag == true )
			{
				state = 0;
				fadeEndFlag = false;
				fadeAlpha.gameObject.SetActive(false);
			}
		}
		else if ( state == 4 )
		{
			if ( fadeEndFlag == true )
			{
				RemovePopupRun();
			    if ( listener != null )
			    {
				    listener.SendMessage("OnPopupRemoveEvent", SendMessageOptions.DontRequireReceiver );
			    }
				fadeEndFlag = false;
				FadeIn();
				state = 3;
			}
		}
	}

	public void CallPopup( PopupID nextID )
	{
		if ( nextID == PopupMgrSecond.PopupID.EXIT_GAME )
		{
			if ( popupArray[(int)(nextID)] != null )
			{
				if ( popupArray[(int)(nextID)].activeInHierarchy == false )
				{
					popupArray[(int)(nextID)].SetActive( true );
					popupArray[(int)(nextID)].SendMessage("InitPopup");
				}
			}
		}
		else
		{
			if ( nowID != nextID && popupArray[(int)(nextID)] != null )
			{
				RemovePopupRun();
				popupArray[(int)(nextID)].SetActive( true );
				popupArray[(int)(nextID)].SendMessage("InitPopup");
				nowID = nextID;
			}
		}
	}

	public void CallPopup( PopupID nextID, string methodName_, SendData data_ )
	{
		if ( nowID != nextID && popupArray[(int)(nextID)] != null )
		{
			RemovePopupRun();
			popupArray[(int)(nextID)].SetActive( true );
			
			popupArray[(int)(nextID)].SendMessage("InitPopup");
			popupArray[(int)(nextID)].SendMessage(methodName_, data_);
			nowID = nextID;
		}
	}
	
	public void RemovePopup()
	{
		RemovePopupRun();
		if ( listener != null )
		{
			listener.SendMessage("OnPopupRemoveEvent", SendMessageOptions.DontRequireReceiver );
		}
	}


	public void RemoveExitWindow()
	{
		if ( popupArray[(int)PopupID.EXIT_GAME].activeInHierarchy == true )
		{
			popupArray[(int)PopupID.EXIT_GAME].SendMessage("ReleasePopup", SendMessageOptions.DontRequireReceiver );
			
			popupArray[(int)PopupID.EXIT_GAME].SetActive( false );
		}
	}
	
	public void ChangeSceneReset()
	{
		RemovePopupRun();
	}
	
	public void SetListener( MonoBehaviour obj )
	{
		listener = obj;
	}
	
	public PopupID GetPopupIDNow()
	{
		return nowID;
	}
	
	private void RemovePopupRun()
	{
		if ( nowID != PopupID.POPUP_MAX )
		{
			if ( popupArray[(int)(nowID)] != null && popupArray[(int)(nowID)].activeInHierarchy == true )
			{
			    popupArray[(int)(nowID)].SendMessage("ReleasePopup", SendMessageOptions.DontRequireReceiver );
			}
			
			foreach ( GameObject popup in popupArray )
			{
				if ( popup != null )
				{
					popup.SetActive( false );
				}
			}
			nowID = PopupID.POPUP_MAX;
		}
	}
	
	private void FadeIn()
	{
		fadeAlpha.gameObject.SetActive(true);
		fadeAlpha.from = 1.0f;
		fadeAlpha.to = 0.0f;
		fadeAlpha.Reset();
		fadeAlpha.Play();
	}
	
	private void FadeOut()
	{
		fadeAlpha.gameObject.SetActive(true);
		fadeAlpha.from = 0.0f;
		fadeAlpha.to = 1.0f;
		fadeAlpha.Reset();
		fadeAlpha.Play();
	}
	
	public void FadeEnd()
	{
		fadeEndFlag = true;
	}
}
