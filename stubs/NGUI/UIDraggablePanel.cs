// Stand-in for NGUI's UIDraggablePanel: a scroll list; scrolling moves the panel's transform.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public void MoveRelative (Vector3 relative) {
		transform.localPosition = transform.localPosition + relative;
	}
}
