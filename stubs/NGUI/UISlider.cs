// Stand-in for NGUI's UISlider: holds the slider's value (0 to 1); a change of value is sent as
// functionName to eventReceiver, as the slider does when it moves.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	[SerializeField] float sliderValue = 1f;

	public float value {
		get { return sliderValue; }
		set {
			if (sliderValue == value) return;
			sliderValue = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
				eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
