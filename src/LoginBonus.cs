/*
 * Shows a login bonus dialog that replays its scale tween and sound on initialize, then shrinks
 * after a touch until isEnd returns true.
 */
using UnityEngine;

public class LoginBonus : MonoBehaviour
		{
	private int count = 0;
	private float scale = 1.0f;
	private bool closeFlag = false;
	private bool endFlag = false;
	
	public int closeFrameTime = 150;
	
	public UILabel dayLabel;
	public UILabel nextLabel;
	
	public TweenScale dialogScale;
	
	// Use this for initialization
	void Start(){
	}

	// Update is called once per frame
	void Update(){
		
		// No reward has to finish first, so a touch starts the shrink at once, at 0.1 per frame.
		if(closeFlag && scale > 0.0f)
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
		count = 0;
		scale = 1.0f;
		closeFlag = false;
		endFlag = false;
		
		dialogScale.Reset();
		dialogScale.Play();
		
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
