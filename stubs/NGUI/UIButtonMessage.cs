// Stand-in for NGUI's UIButtonMessage: on a tap (OnClick) sends functionName to target (its own object
// when target is null) with the tapped object as the argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick () {
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = (target != null) ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
