/*
 * Shows one of two tutorial popups over a dimmed background and waits for touches to dismiss it.
 * CallTutorial picks popup 1 or 2 and stores that popup's tweens and image in shared fields, which
 * Update later uses to fade it out. Popup 2 has two pages: the first touch swaps image2 for
 * image3, and the second touch closes it. TweenFinish advances the phase when an animation ends,
 * and callers poll IsEndFlag.
 */
using System.Linq;

using UnityEngine;

public class TalkTutorial : MonoBehaviour
{
	public TweenAlpha bg;

	public GameObject popup1;
	public TweenScale popup1Scale;
	public TweenAlpha popup1Alpha;
	public GameObject image1;

	public GameObject popup2;
	public TweenScale popup2Scale;
	public TweenAlpha popup2Alpha;
	public GameObject image2;
	public GameObject image3;

	private int state;	// 0:開始演出 1:使用者入力待ち 2:終了演出 3:演出完了

	private bool pushFlag;
	private bool isEndFlag;

	/// <summary>
	/// These point at the chosen popup's tweens and image, so the close code in Update works for
	/// either popup.
	/// </summary>
	private TweenScale tweenScale;
	private TweenAlpha tweenAlpha;
	private GameObject image;
	/// <summary>
	/// 1 means a second page is still to be shown; it is set to 0 once that page appears.
	/// </summary>
	private int type;

	// Use this for initialization
	public void Start()
	{

	}
	
	public void CallTutorial(int callScene)
	{
		state = 0;
		bg.Reset();
		bg.Play();

		if (callScene == 0) {
			popup1.SetActive (true);
			popup2.SetActive (false);
			tweenScale = popup1Scale;
			tweenAlpha = popup1Alpha;
			image = image1;
			type = 0;
		}
		else if (callScene == 1) {
			popup1.SetActive (false);
			popup2.SetActive (true);
			image3.SetActive(false);
			tweenScale = popup2Scale;
			tweenAlpha = popup2Alpha;
			image = image2;
			type = 1;
		}

		tweenScale.Reset ();
		tweenScale.Play ();
		tweenAlpha.Reset ();
		tweenAlpha.Play ();

		isEndFlag = false;
		pushFlag = false;
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE( GameSoundID.SE_022 );

	}
	
	/// <summary>
	/// 演出終了時の処理
	/// </summary>
	public void TweenFinish()
	{
		if (state == 0) {
			state = 1;
		} else if (state == 2) {
			state = 3;
		}
	}

	public void OnTouch()
	{
		// Touches outside state 1 are ignored, including those made during the open animation.
		if (state == 1) {
			pushFlag = true;
		}
	}

	public bool IsEndFlag()
	{
		return isEndFlag;
	}

	// Update is called once per frame
	private void Update()
	{
		if (state == 0) {
			return;
		} else if (state == 1) {
			if (pushFlag) {

				// The page swap stays in state 1 and clears pushFlag, so the next touch reaches
				// the close branch.
				if(type == 1){
					image2.SetActive(false);
					image3.SetActive(true);
					image = image3;
					pushFlag = false;
					type = 0;
					SingletonMonoBehaviour<SoundMgr>.Instance.playSE( GameSoundID.SE_021 );
				}
				else{
					state = 2;
					bg.from = 0.5f;
					bg.to = 0.0f;
					bg.Reset();
					bg.Play();

					tweenAlpha.from = 1.0f;
					tweenAlpha.to = 0.0f;
					tweenAlpha.Reset();
					tweenAlpha.Play();

					state = 2;
					image.SetActive(false);
					
					SingletonMonoBehaviour<SoundMgr>.Instance.playSE( GameSoundID.SE_021 );

				}
			}
		} else if (state == 2) {
			return;
		} else if (state == 3) {
			isEndFlag = true;
		}
	}
}
