// Stand-in for NGUI's UIButton: isEnabled is the state of the object's collider (what taps hit).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled {
		get { BoxCollider c = GetComponent<BoxCollider>(); return c != null && c.enabled; }
		set { BoxCollider c = GetComponent<BoxCollider>(); if (c != null) c.enabled = value; }
	}
}
