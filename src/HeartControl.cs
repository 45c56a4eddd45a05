using UnityEngine;

/// <summary>
/// Draws hearts from gameData.heartCount each frame; the first count sprites are shown and the rest
/// are made transparent.
/// </summary>
public class HeartControl : MonoBehaviour
{
	public UISprite[] heart;
	public UILabel heartplus;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		int count = GameMgrSingleton<GameMgr>.Instance.gameData.heartCount;

		for(int i = 0; i < heart.Length; i++){
			if(i < count){
				heart[i].alpha = 1.0f;
			}else{
				heart[i].alpha = 0.0f;
			}
		}

		// Six hearts are drawn, and any beyond six show as a "+N" number. For example, 9 hearts
		// shows 3.
		if(count > 6)
		{
			heartplus.text = (count - 6).ToString();
		}
		else
		{
			heartplus.text = "0";
		}
	}
}
