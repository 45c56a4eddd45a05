/*
 * Moves one window through states 0 to 3: CallWindow fades it in, FinishTween (the tween's finish
 * callback) moves it to showing or to done, and Close fades it out after a touch or after
 * autoCloseFrame frames. Callers poll IsEndScene.
 */
using UnityEngine;

/// <summary>
/// 開始(0)・終了(1)の放送局ウィンドウ。flag が true なら表示後に自動で閉じ、
/// false ならタッチで閉じる。閉じ終わると IsEndScene が true になる。
/// </summary>
public class TalkScene : MonoBehaviour
{
	public TweenAlpha[] window;		// 0:開始 1:終了
	public UILabel[] messageLabel;

	// 自動で閉じるまでの表示フレーム数
	public int autoCloseFrame = 60;

	private int state = 0;	// 0:開始演出 1:表示中 2:終了演出 3:演出完了
	private bool autoFlag = false;
	private int frameCount = 0;
	private TweenAlpha tween;

	public void CallWindow(int type, string message, bool flag)
	{
		for (int i = 0; i < window.Length; i++)
		{
			// Only the chosen window stays active; type must be 0 or 1, since it also indexes
			// messageLabel.
			window[i].gameObject.SetActive(i == type);
		}
		messageLabel[type].text = message;

		tween = window[type];
		tween.from = 0.0f;
		tween.to = 1.0f;
		tween.Reset();
		tween.Play();

		autoFlag = flag;
		frameCount = 0;
		state = 0;

		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
	}

	// 演出終了時の処理
	public void FinishTween()
	{
		if (state == 0)
		{
			state = 1;
		}
		else if (state == 2)
		{
			tween.gameObject.SetActive(false);
			state = 3;
		}
	}

	// ウィンドウをタッチ
	public void OnTouch()
	{
		if (state == 1 && !autoFlag)
		{
			Close();
		}
	}

	public bool IsEndScene()
	{
		return state == 3;
	}

	private void Update()
	{
		// frameCount rises only while the window is shown and auto-closing; with autoCloseFrame
		// 60, closing starts on the 60th such Update.
		if (state == 1 && autoFlag && ++frameCount >= autoCloseFrame)
		{
			Close();
		}
	}

	private void Close()
	{
		tween.from = 1.0f;
		tween.to = 0.0f;
		tween.Reset();
		tween.Play();
		state = 2;

		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_021);
	}
}
