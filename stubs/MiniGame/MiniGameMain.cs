// Stand-in for the minigame scene, which is not in this project: no minigame is played. Its two
// buttons end it won or lost, leave what the talk that follows reads (talkPart, isClear, score, a
// collection piece) and return to the talk, as the minigame does.
using UnityEngine;

public class MiniGameMain : MonoBehaviour
{
	// 勝ったデートの得点 (決まった値)
	public const int WIN_SCORE = 1000;

	public UILabel typeLabel;

	void Start () {
		typeLabel.text = GameMgr.Instance.gameData.minigameType == 0 ? "minigame 0: date" : "minigame 1: skinship";
	}

	public void Win () { End(true); }

	public void Lose () { End(false); }

	void End (bool won) {
		GameData data = GameMgr.Instance.gameData;
		// ミニゲームのチュートリアル中ならそれを終える (EndTutorial は今のフラグのときだけ進める)
		GameMgr.Instance.EndTutorial(TutorialID.TUTORIAL_MINIGAME);
		data.talkPart = 1;
		data.isClear = won;
		data.score = 0;
		if (won && data.minigameType == 0) {
			data.score = WIN_SCORE;
			// この話のコレクションで、まだ無い最初の一つ
			for (int i = 0; i < 5; i++) {
				if (data.collectionList[data.storyCount * 5 + i] == 0) {
					data.collectionList[data.storyCount * 5 + i] = 1;
					break;
				}
			}
		}
		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.TALK);
	}
}
