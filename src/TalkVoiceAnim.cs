/*
 * Replays a fade and a scale animation from their start on each call.
 */
using UnityEngine;

public class TalkVoiceAnim : MonoBehaviour {

	public TweenAlpha alpha;
	public TweenScale scale;

	public void CallAnim()
	{
		alpha.Reset();
		alpha.Play();

		scale.Reset();
		scale.Play();
	}

}
