/*
 * Confirmation popup opened from the talk scene: ShowWindow replays the scale tween from its
 * start, Yes silences all sound before switching to MyPage, and No returns control to TalkMain
 * through CloseHomeWindow.
 */
using UnityEngine;

// 会話中のホーム確認ウィンドウ
public class HomeWindow : MonoBehaviour
{
	public TalkMain talkMain;
	public TweenScale popupScale;

	public void ShowWindow()
	{
		popupScale.Reset();
		popupScale.Play();
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
	}

	// はい: マイページへ戻る
	public void PushYesButton()
	{
		SingletonMonoBehaviour<SoundMgr>.Instance.stopBGM();
		SingletonMonoBehaviour<SoundMgr>.Instance.stopSEAll();
		SingletonMonoBehaviour<SoundMgr>.Instance.stopVOICE();
		// Played after the stops so that stopSEAll doesn't cut this sound.
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_008);

		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.MYPAGE);
	}

	// いいえ: 会話に戻る
	public void PushNoButton()
	{
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_021);
		talkMain.CloseHomeWindow();
	}
}
