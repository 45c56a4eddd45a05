// Stand-in for NGUI's UIGrid: lays its active children out in one column, cellHeight apart, downwards.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	public void Reposition () {
		int n = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(0f, 0f - cellHeight * n, t.localPosition.z);
			n++;
		}
	}
}
