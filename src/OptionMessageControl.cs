using UnityEngine;

/// <summary>
/// 設定の機能の速度スライダーを管理します
/// </summary>
public class OptionMessageControl : MonoBehaviour {
	
	public UISlider slider;
	
	/// <summary>
	/// Text speed level from 0 to 3, mapped onto four slider positions.
	/// </summary>
	private int speed;
	
	/// <summary>
	/// メッセージスピードの設定、指定しているスライダーの値も変更します
	/// </summary>
	/// <value>The num.</value>
	public int messageSpeed {
		get { return speed; }
		// The setter clamps the value and moves the slider, but it does not store into speed.
		// speed changes only through UpdateValue.
		set {	value = Mathf.Clamp(value, 0, 3);
				SetSliderValue(value);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {}
	
	/// <summary>
	/// スライダーのチリ具合によって設定する値
	/// </summary>
	public void UpdateValue () {
		// Snaps the slider to the nearest of four steps at 0.25 intervals. For example, 0.6
		// becomes 0.66 with speed 2.
		if (slider.value < 0.25f) {
			slider.value = 0.0f;
			speed = 0;
		}
		else if (slider.value < 0.5f) {
			slider.value = 0.33f;
			speed = 1;
		}
		else if (slider.value < 0.75f) {
			slider.value = 0.66f;
			speed = 2;
		}
		else {
			slider.value = 1.0f;
			speed = 3;
		}
	}
	
	/// <summary>
	/// スライダーの設定のみです
	/// </summary>
	/// <param name='num'>
	/// 指定する値
	/// </param>
	private void SetSliderValue (int num) {
		// Uses the same four positions as UpdateValue. Any value outside 0 to 3 leaves the slider
		// unchanged.
		if (num == 0) {
			slider.value = 0.0f;
		}
		else if (num == 1) {
			slider.value = 0.33f;
		}
		else if (num == 2) {
			slider.value = 0.66f;
		}
		else if (num == 3) {
			slider.value = 1.0f;
		}
	}
	
	
}
