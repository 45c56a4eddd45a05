/*
 * Finds MyPageMain through the object named MyPageMainRoot in Start, so that object must be in the
 * scene. A touch plays the sound and lets the tutorial advance, and the date selection opens on
 * the next Update with this cell's index.
 */
using UnityEngine;

/// <summary>
/// ストーリーセルのデートボタン。押すとデート先選択へ進む
/// </summary>
public class MyPageButton1 : MonoBehaviour
{
	public GameObject	button;
	public StoryCell	storycell;
	public MyPageMain	myPageMain;
	
	void Start()
	{
		GameObject myPageMainRoot = GameObject.Find("MyPageMainRoot");
		myPageMain = myPageMainRoot.GetComponent<MyPageMain>();
	}
	
	// 押した次のフレームでデート先選択へ (チュートリアルが先に一歩進めるように)
	bool pushed;
	
	void Update()
	{
		if (pushed)
		{
			pushed = false;
			myPageMain.pushDateButton(button, storycell.index);
		}
	}
	
	public void OnTouch()
	{
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
		myPageMain.TouchNextActionTutorial();
		pushed = true;
	}
}
