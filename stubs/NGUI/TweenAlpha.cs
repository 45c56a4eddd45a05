// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha {
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 0f; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}

	protected override void Sample (float factor) {
		alpha = Mathf.Lerp(from, to, factor);
	}
}
