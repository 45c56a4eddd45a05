// Stand-in for NGUI's UIWidget: the base of the drawn widgets (draw order and tint only, nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}
