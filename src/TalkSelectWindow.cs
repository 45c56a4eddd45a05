/*
 * Shows a one- or two-choice popup over a dimmed background and reports which choice was pressed.
 * CallWindow sets the button sprites by story count, clears the flags and starts the fade and
 * scale-in tweens. FinishTween advances state 0 to 1 when the open animation ends, and 2 to 3 when
 * the close ends. In state 1 the first press records selectNum, and Update moves to state 100,
 * waits, reverses the tweens and enters state 2. Callers poll IsEnd until it returns true, then
 * read the choice from its out value.
 */
using System.Linq;

using UnityEngine;

public class TalkSelectWindow : MonoBehaviour
{
	public TweenAlpha bg;
	public GameObject popup;
	public TweenScale popupScale;
	public TweenAlpha popupAlpha;
	public UIImageButton upButton;
	public UIImageButton downButton;

	public GameObject imageObject;
	public TweenAlpha imageAlpha;

	/// <summary>
	/// Besides the listed values, state 100 is the frame-counted wait between a press and the start
	/// of the close animation; state 3 lasts until the next CallWindow.
	/// </summary>
	private int state;	// 0:開始演出 1:使用者入力待ち 2:終了演出 3:演出完了

	/// <summary>
	/// Once one choice is taken, pushFlag stops a second press from changing selectNum.
	/// </summary>
	private bool pushFlag;
	private bool isEndFlag;
	/// <summary>
	/// Counts frames spent in state 100 and is reset by CallWindow.
	/// </summary>
	private int timeCount;
	/// <summary>
	/// 0 for the upper choice and 1 for the lower; CallWindow does not reset it, so it keeps the
	/// previous result until a new press.
	/// </summary>
	private int selectNum;

	// Use this for initialization
	private void Start()
	{

	}

	/// <summary>
	/// 対象ウィンドウの呼び出し
	/// </summary>
	/// <param name="type">0:選択肢一つ 1:選択式二つ</param>
	/// <param name="selectMessage1">選択肢１番目のメッセージ</param>
	/// <param name="selectMessage2">選択肢２番目のメッセージ</param>
	public void CallWindow(int type, string selectMessage1, string selectMessage2)
	{
		// From/to values are set on every call because the close in Update reverses them; without
		// this a second open would fade out instead of in.
		popupScale.from = new Vector3 (0.4f, 0.4f, 0.4f);
		popupScale.to = new Vector3 (1.0f, 1.0f, 1.0f);
		popupAlpha.from = 0.0f;
		popupAlpha.to = 1.0f;
		bg.from = 0.0f;
		bg.to = 0.5f;
		imageAlpha.from = 0.0f;
		imageAlpha.to = 1.0f;

		state = 0;
		bg.Reset ();
		bg.Play ();

		popup.SetActive (true);
		imageObject.SetActive (true);
		upButton.gameObject.SetActive (true);

		// A type other than 0 or 1 skips both branches, leaving downButton's visibility and all
		// sprites as they were.
		if (type == 0) {
			downButton.gameObject.SetActive (false);

			// Only story counts 9, 12 and 14 have sprite sets here; any other count keeps the
			// sprites from the previous call.
			if( GameMgrSingleton<GameMgr>.Instance.gameData.storyCount == 9 )
			{
				upButton.normalSprite 		= "sentaku00";
				upButton.hoverSprite		= "sentaku00";
				upButton.pressedSprite		= "sentaku_push00";
				upButton.disabledSprite		= "sentaku_push00";
			}
			else if( GameMgrSingleton<GameMgr>.Instance.gameData.storyCount == 12 )
			{
				upButton.normalSprite 		= "sentaku02";
				upButton.hoverSprite		= "sentaku02";
				upButton.pressedSprite		= "sentaku_push02";
				upButton.disabledSprite		= "sentaku_push02";
			}
			else if( GameMgrSingleton<GameMgr>.Instance.gameData.storyCount == 14 )
			{
				upButton.normalSprite 		= "sentaku04";
				upButton.hoverSprite		= "sentaku04";
				upButton.pressedSprite		= "sentaku_push04";
				upButton.disabledSprite		= "sentaku_push04";
			}

			// Turning isEnabled off and back on makes the button apply the sprite names just
			// assigned.
			upButton.isEnabled = false;
			upButton.isEnabled = true;

		} else if (type == 1) {
			downButton.gameObject.SetActive (true);

			if( GameMgrSingleton<GameMgr>.Instance.gameData.storyCount == 9 )
			{
				upButton.normalSprite 		= "sentaku00";
				upButton.hoverSprite		= "sentaku00";
				upButton.pressedSprite		= "sentaku_push00";
				upButton.disabledSprite		= "sentaku_push00";

				downButton.normalSprite 	= "sentaku01";
				downButton.hoverSprite		= "sentaku01";
				downButton.pressedSprite	= "sentaku_push01";
				downButton.disabledSprite	= "sentaku_push01";
			}
			else if( GameMgrSingleton<GameMgr>.Instance.gameData.storyCount == 12 )
			{
				upButton.normalSprite 		= "sentaku02";
				upButton.hoverSprite		= "sentaku02";
				upButton.pressedSprite		= "sentaku_push02";
				upButton.disabledSprite		= "sentaku_push02";

				downButton.normalSprite 	= "sentaku03";
				downButton.hoverSprite		= "sentaku03";
				downButton.pressedSprite	= "sentaku_push03";
				downButton.disabledSprite	= "sentaku_push03";
			}
			else if( GameMgrSingleton<GameMgr>.Instance.gameData.storyCount == 14 )
			{
				upButton.normalSprite 		= "sentaku04";
				upButton.hoverSprite		= "sentaku04";
				upButton.pressedSprite		= "sentaku_push04";
				upButton.disabledSprite		= "sentaku_push04";

				downButton.normalSprite 	= "sentaku05";
				downButton.hoverSprite		= "sentaku05";
				downButton.pressedSprite	= "sentaku_push05";
				downButton.disabledSprite	= "sentaku_push05";
			}
			upButton.isEnabled = false;
			upButton.isEnabled = true;
			downButton.isEnabled = false;
			downButton.isEnabled = true;
		}

		popupScale.Reset ();
		popupScale.Play ();
		popupAlpha.Reset ();
		popupAlpha.Play ();
		imageAlpha.Reset ();
		imageAlpha.Play ();
		// Clearing these lets the same window be reopened after a finished selection.
		isEndFlag = false;
		pushFlag = false;
		timeCount = 0;

		SingletonMonoBehaviour<SoundMgr>.Instance.playSE( GameSoundID.SE_022 );
			
	}

	/// <summary>
	/// 演出終了時の処理
	/// </summary>
	public void FinishTween()
	{
		// Only phases 0 and 2 advance; a call in state 1 or 100, such as a second tween ending in
		// the same phase, changes nothing.
		if (state == 0) {
			state = 1;
		} else if (state == 2) {
			state = 3;
		}
	}

	/// <summary>
	/// 上の選択肢を押した
	/// </summary>
	public void PushUpSelect()
	{
		// A press counts only while waiting for input, and only the first one does.
		if (state == 1 && pushFlag == false) {
			selectNum = 0;
			pushFlag = true;
		}
	}

	/// <summary>
	/// 下の選択肢を押した
	/// </summary>
	public void PushDownSelect()
	{
		if (state == 1 && pushFlag == false) {
			selectNum = 1;
			pushFlag = true;
		}
	}

	/// <summary>
	/// ret is meaningful only once this returns true; before that it holds the last finished
	/// choice.
	/// </summary>
	public bool IsEnd( out int ret )
	{
		ret = selectNum;
		return isEndFlag;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (state == 0) {
			return;
		} else if (state == 1) {
			if (pushFlag) {
				// Moving to 100 rather than straight to 2 puts a frame-counted pause between the
				// press and the close animation.
				state = 100;
				SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_008);
			}
		} else if (state == 2) {
			return;
		} else if (state == 3) {
			// isEndFlag stays true because state 3 is left only through the next CallWindow.
			isEndFlag = true;
		} else if( state == 100 ) {
			// Waits about 16 frames after the press before the close starts.
			timeCount++;
			if( timeCount > 15 ) {
				// bg goes back from 0.5 to 0, mirroring its open range, while the popup fades and
				// shrinks to zero scale.
				bg.from = 0.5f;
				bg.to = 0.0f;
				bg.Reset();
				bg.Play();
				
				popupAlpha.from = 1.0f;
				popupAlpha.to = 0.0f;
				popupAlpha.Reset();
				popupAlpha.Play();
				
				popupScale.from = new Vector3 (1.0f, 1.0f, 1.0f);
				popupScale.to = new Vector3 (0.0f, 0.0f, 0.0f);
				popupScale.Reset();
				popupScale.Play();
				
				imageAlpha.from = 1.0f;
				imageAlpha.to = 0.0f;
				imageAlpha.Reset();
				imageAlpha.Play();
				
				// The image is hidden at once instead of waiting for its fade to end.
				imageObject.SetActive(false);

				state = 2;
			}
		}
	}
}
