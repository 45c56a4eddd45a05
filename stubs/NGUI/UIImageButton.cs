// Stand-in for NGUI's UIImageButton: a button that shows its state as a sprite name on its target sprite.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	// 有効ならnormal、無効ならdisabledの画像にしてコライダーを切り替える
	public bool isEnabled {
		get { BoxCollider c = GetComponent<BoxCollider>(); return c != null && c.enabled; }
		set {
			BoxCollider c = GetComponent<BoxCollider>();
			if (c != null) c.enabled = value;
			if (target != null) target.spriteName = value ? normalSprite : disabledSprite;
		}
	}
}
