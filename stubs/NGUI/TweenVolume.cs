// Stand-in for NGUI's TweenVolume: tweens the volume of the AudioSource on its object.
using UnityEngine;

public class TweenVolume : UITweener
{
	public float from = 0f;
	public float to = 1f;

	public float volume {
		get { return GetComponent<AudioSource>().volume; }
		set { GetComponent<AudioSource>().volume = value; }
	}

	protected override void Sample (float factor) {
		volume = Mathf.Lerp(from, to, factor);
	}
}
