// Stand-in for NGUI's UISlider: holds the slider's value (0 to 1); the value is sent as
// functionName to eventReceiver once when the slider starts and on each change, as NGUI's does.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	[SerializeField] float sliderValue = 1f;

	void Start () { Report(); }

	public float value {
		get { return sliderValue; }
		set {
			if (sliderValue == value) return;
			sliderValue = value;
			Report();
		}
	}

	void Report () {
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
			eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
