/*
 * Runs a one-heart reward dialog. initialize resets the state, replays the scale tween, and picks
 * the text and sound by whether heartCount is below 105. Update then fills the heart sprite, adds
 * the heart and saves. After a touch, Update shrinks the dialog until isEnd returns true.
 */
using UnityEngine;

public class HeartPlus : MonoBehaviour
{
	private int recoverCount = 0;
	private int count = 0;
	private float timer = 0.0f;
	private float value = 0.0f;
	private float scale = 1.0f;
	private bool closeFlag = false;
	private bool endFlag = false;
	
	public int closeFrameTime = 150;
	
	public GameObject heartObject;
	public UILabel messageLabel1;
	public UILabel messageLabel2;
	public TweenScale dialogScale;
	
	/// <summary>
	/// Indexed by LoginMgr.getTimeIndex in initialize, so that index must fall in 0 to 3.
	/// </summary>
	string[] TIMEZONE = { "早上散步登录" ,
									"白天散步登录" , 
									"散步登录" ,
									"夜晚散步登录" 
									};
	
	// Use this for initialization
	void Start(){
	}

	// Update is called once per frame
	void Update(){
		float deltaTime = Time.deltaTime;
		
		timer += deltaTime;
		
		// At 105 or more no heart is added; setting recoverCount to 1 only lets the close step
		// run.
		if(GameMgrSingleton<GameMgr>.Instance.gameData.heartCount >= 105)
		{
			recoverCount = 1;
		}
		else if( value == 1.0f && timer*2.0f > recoverCount+2 && recoverCount < 1){
			heartObject.SetActive(true);
			value =0.0f;
		}
		
		if( value < 1.0f ){
			value += deltaTime*3.0f;
			heartObject.gameObject.GetComponent<UISprite>().fillAmount = value;
			if( value > 1.0f ){
				value = 1.0f;
				GameMgrSingleton<GameMgr>.Instance.gameData.heartCount ++ ;
				GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount3 = 0;
				recoverCount ++;
				if(recoverCount == 1)
				{
					GameMgrSingleton<GameMgr>.Instance.gameData.saveGameData();
				}
			}
		}
		
		
		// A touch during the fill leaves closeFlag set, so shrinking starts once the heart is
		// added; at 0.1 per frame it takes about ten frames.
		if(closeFlag && recoverCount == 1 && scale > 0.0f)
		{
			scale -= 0.1f;
			transform.localScale = new Vector3(scale, scale, scale);
			if(scale <= 0.0f)
			{
				endFlag = true;
			}
		}
	}
	
	public void initialize()
	{
		recoverCount = 0;
		count = 0;
		timer = 0.0f;
		value = 1.0f;
		scale = 1.0f;
		closeFlag = false;
		endFlag = false;
		
		dialogScale.Reset();
		dialogScale.Play();
		
		heartObject.SetActive(false);
			
		if(GameMgrSingleton<GameMgr>.Instance.gameData.heartCount < 105)
		{
			messageLabel1.text = TIMEZONE[SingletonMonoBehaviour<LoginMgr>.Instance.getTimeIndex( System.DateTime.Now )]+ "奖励　　　";
			messageLabel2.text = "心＋１个　　　　　　　　";
			SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
		}
		else
		{
			messageLabel1.text = "心的数目到达上限，　　　　　　　";
			messageLabel2.text = "因此无法收下散步奖励。　　　　　"; 
			
			SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
		}
	}
	
	public void _onTouchEvent()
	{
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_021);
		closeFlag = true;
	}
	
	public bool isEnd()
	{
		return endFlag;
	}
}
