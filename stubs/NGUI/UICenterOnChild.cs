// Stand-in for NGUI's UICenterOnChild (on a grid inside a UIDraggablePanel): Recenter moves the panel at
// once so the child nearest the centre sits at it. The centre is the origin of the panel's parent,
// where the panel's own position is zero (scales are taken as 1).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public void Recenter () {
		UIDraggablePanel panel = null;
		for (Transform t = transform; t != null && panel == null; t = t.parent) {
			panel = t.GetComponent<UIDraggablePanel>();
		}
		if (panel == null) return;

		bool found = false;
		Vector3 best = Vector3.zero;
		float min = 0f;
		for (int i = 0; i < transform.childCount; i++) {
			Transform c = transform.GetChild(i);
			if (!c.gameObject.activeSelf) continue;
			// 子の位置をパネルの親の座標に直す
			Vector3 p = c.localPosition;
			for (Transform t = transform; t != panel.transform.parent; t = t.parent) {
				p = p + t.localPosition;
			}
			float d = p.x * p.x + p.y * p.y;
			if (!found || d < min) {
				found = true;
				min = d;
				best = p;
			}
		}
		if (found) panel.MoveRelative(new Vector3(-best.x, -best.y, 0f));
	}
}
