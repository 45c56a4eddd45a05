/*
 * Holds the tutorial guide's on-screen parts and their flags. MyPageMain calls Setup for each new
 * tutorial, toggles the mask, touch area, effects and message window, and polls IsFinish, IsTouch,
 * IsWindowAction and IsEffectAnimation to decide when to move on. Taps that arrive while the
 * window or an effect tween is playing are dropped. Effects shrink out through a tween and are
 * only deactivated by Update once that tween has stopped.
 */
using UnityEngine;

/// <summary>
/// MyPage tutorial guide (prefab System/TutorialMain): mask, message window with its "next" mark,
/// full-screen touch area and one effect per TUTORIAL_EFFECT. MyPageMain drives it step by step.
/// </summary>
public class TutorialMain : MonoBehaviour
{
	public UISprite mask;			// 暗幕
	public GameObject touch;		// 全画面タッチ (BoxCollider + UIButtonMessage → OnTouch)

	public GameObject window;		// メッセージウインドウ (BoxCollider + UIButtonMessage → OnTouch)
	public TweenScale windowScale;	// 開閉 (receiver → EndWindow)
	public UISprite message;		// spriteName = TUTORIAL_MESSAGE の名前
	public GameObject next;			// 「次へ」マーク

	public TweenScale[] effect;		// TUTORIAL_EFFECT 順, TE_MAX 個

	private int type;
	private bool fWindow;			// ウインドウ開閉中
	private bool fClose;
	private bool fFinish;			// メッセージ読了
	private bool fTouch;
	/// <summary>
	/// Marks effects that are shrinking out; it has TE_MAX entries, so effect must not be longer
	/// than that.
	/// </summary>
	private bool[] fEffectOut = new bool[(int)TUTORIAL_EFFECT.TE_MAX];

	private void Update()
	{
		// 縮小し終えたエフェクトを消す
		for (int i = 0; i < effect.Length; i++) {
			// An NGUI tweener disables itself when it finishes, so enabled being false means the
			// shrink has ended.
			if (fEffectOut[i] && effect[i].enabled == false) {
				fEffectOut[i] = false;
				effect[i].gameObject.SetActive(false);
			}
		}
	}

	public void SetType(int t)
	{
		type = t;
	}

	/// <summary>
	/// 新しいチュートリアル用に全部リセット
	/// </summary>
	public void Setup()
	{
		CutTouch();
		CutMask();
		ClrEffect();
		ClrMessage();
		windowScale.enabled = false;
		// Scale zero matches the start of the open tween, so the window grows from nothing.
		window.transform.localScale = new Vector3(0f, 0f, 0f);
		window.SetActive(false);
		fWindow = false;
	}

	public void SetTouch()
	{
		// Drops any tap left from earlier so IsTouch waits for a new one.
		fTouch = false;
		touch.SetActive(true);
	}
	public void CutTouch()
	{
		touch.SetActive(false);
	}

	public void SetMask(){ mask.gameObject.SetActive(true); }
	public void CutMask(){ mask.gameObject.SetActive(false); }
	public void SetMaskDepth(int depth){ mask.depth = depth; }

	public void SetEffectScale(int n)
	{
		PlayEffect(n, 0f, 1f);
		// Clearing the flag stops Update from hiding an effect that was reopened during its
		// shrink.
		fEffectOut[n] = false;
	}
	public void CutEffectScale(int n)
	{
		PlayEffect(n, 1f, 0f);
		fEffectOut[n] = true;
	}
	void PlayEffect(int n, float from, float to)
	{
		effect[n].gameObject.SetActive(true);
		effect[n].from = new Vector3(from, from, from);
		effect[n].to = new Vector3(to, to, to);
		effect[n].duration = 0.3f;
		effect[n].Reset();
		effect[n].Play();
	}
	public void CutEffect(int n)
	{
		fEffectOut[n] = false;
		// Disabling the tween makes IsEffectAnimation false for this effect at once.
		effect[n].enabled = false;
		effect[n].gameObject.SetActive(false);
	}
	public void ClrEffect()
	{
		for (int i = 0; i < effect.Length; i++) {
			CutEffect(i);
		}
	}

	public void OpenWindow()
	{
		window.SetActive(true);
		PlayWindow(0f, 1f);
		fClose = false;
	}
	public void CloseWindow()
	{
		PlayWindow(1f, 0f);
		fClose = true;
	}
	void PlayWindow(float from, float to)
	{
		windowScale.from = new Vector3(from, from, from);
		windowScale.to = new Vector3(to, to, to);
		windowScale.duration = 0.3f;
		windowScale.Reset();
		windowScale.Play();
		// fWindow stays true until the tween calls EndWindow, so windowScale's finish receiver has
		// to point here or taps stay blocked.
		fWindow = true;
	}
	/// <summary>
	/// windowScale の終了通知
	/// </summary>
	public void EndWindow()
	{
		fWindow = false;
		if (fClose) {
			// Only a close deactivates the window; after an open it stays shown.
			window.SetActive(false);
		}
	}

	/// <summary>
	/// 画像名はメッセージ名 (絵がなければ空白のまま)
	/// </summary>
	public void SetMessage(int n)
	{
		// n is cast to TUTORIAL_MESSAGE, and that enum name becomes the sprite name.
		message.spriteName = ((TUTORIAL_MESSAGE)n).ToString();
		message.gameObject.SetActive(true);
		next.SetActive(true);
		fFinish = false;
	}
	public void ClrMessage()
	{
		message.gameObject.SetActive(false);
		next.SetActive(false);
		fFinish = false;
	}
	// 実ボタンを押させる所では「次へ」を出さない
	public void CutNext()
	{
		next.SetActive(false);
	}

	/// <summary>
	/// タッチエリアとウインドウのタップ。「次へ」待ちならメッセージ読了、他はタッチとして覚える。
	/// 演出中のタップは捨てる。
	/// </summary>
	public void OnTouch()
	{
		if (IsWindowAction() || IsEffectAnimation()) {
			return;
		}
		// activeInHierarchy is false while the window is inactive, so taps then count as touches
		// if the touch area is on; a tap after the message is read also falls to the touch branch.
		if (next.activeInHierarchy && fFinish == false) {
			fFinish = true;
		} else if (touch.activeSelf) {
			fTouch = true;
		}
	}

	public bool IsWindowAction(){ return fWindow; }
	public bool IsFinish(){ return fFinish; }
	public bool IsEffectAnimation()
	{
		for (int i = 0; i < effect.Length; i++) {
			if (effect[i].enabled && effect[i].gameObject.activeInHierarchy) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// タップ1回につき1度だけ true (続けて二度タッチを待つ所があるため)
	/// </summary>
	public bool IsTouch()
	{
		if (fTouch) {
			fTouch = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 生成したものはない (画像はアトラスのスプライト)。演出だけ止める。
	/// </summary>
	public void Release()
	{
		windowScale.enabled = false;
		ClrEffect();
	}
}
