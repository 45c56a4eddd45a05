/*
 * Runs a dialog that refills several hearts one after another. initialize resets the state,
 * replays the scale tween and hides all six heart objects. Update fills each heart in turn, adds
 * it to heartCount and saves after the last one. Once the dialog has been touched and every heart
 * is filled, it shrinks until isEnd returns true.
 */
using UnityEngine;

public class HeartRecover : MonoBehaviour
		{
	private int recoverCount = 0;
	private int count = 0;
	private float timer = 0.0f;
	private float value = 0.0f;
	private float scale = 1.0f;
	private bool closeFlag = false;
	private bool endFlag = false;
	
	public int closeFrameTime = 150;
	
	public GameObject[] heartObject = new GameObject[6];
	public TweenScale dialogScale;
	
	// Use this for initialization
	void Start(){
	}

	// Update is called once per frame
	void Update(){
		
		float deltaTime = Time.deltaTime;
		
		timer += deltaTime;
		
		// Heart i starts when timer exceeds (i+3)/2 seconds and the previous fill is done, so the
		// first waits 1.5 s and later ones follow at most every half second. GetHeartRecoverNum
		// must not exceed six, the size of the array.
		if( value == 1.0f && timer*2.0f > recoverCount+3 &&
		   recoverCount < SingletonMonoBehaviour<LoginMgr>.Instance.GetHeartRecoverNum()){
			heartObject[recoverCount].SetActive(true);
			value =0.0f;
		}
		
		if( value < 1.0f ){
			value += deltaTime*3.0f;
			heartObject[recoverCount].gameObject.GetComponent<UISprite>().fillAmount = value;
			if( value > 1.0f ){
				value = 1.0f;
				GameMgrSingleton<GameMgr>.Instance.gameData.heartCount ++ ;
				recoverCount ++;
				if(recoverCount == SingletonMonoBehaviour<LoginMgr>.Instance.GetHeartRecoverNum())
				{
					GameMgrSingleton<GameMgr>.Instance.gameData.saveGameData();
				}
			}
		}
		
		
		if(closeFlag && recoverCount == SingletonMonoBehaviour<LoginMgr>.Instance.GetHeartRecoverNum() && scale > 0.0f)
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
		
		for (int i=0; i<6; i++)
		{
			heartObject[i].SetActive(false);
		}
			
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_011);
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
