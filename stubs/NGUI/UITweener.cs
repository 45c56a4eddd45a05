// Stand-in for NGUI's UITweener: the base of the tweens. While enabled, each frame moves the factor
// by deltaTime / duration and applies it; at 1 the tween disables itself and sends callWhenFinished to
// eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor = 0f;

	void Update () {
		// durationは毎フレーム読む（0なら即終了）
		factor = (duration > 0f) ? factor + Time.deltaTime / duration : 1f;
		if (factor < 1f) {
			Sample(factor);
			return;
		}
		factor = 1f;
		Sample(1f);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	// 開始値に戻す
	public void Reset () {
		factor = 0f;
		Sample(0f);
	}

	public void Play () {
		enabled = true;
	}

	protected abstract void Sample (float factor);
}
