// Stand-in of NGUI's UISlider: a progress bar; keeps the old sliderValue name.
using UnityEngine;

public class UISlider : UIProgressBar {
	/// <summary>NGUI's older name of value.</summary>
	public float sliderValue {
		get { return value; }
		set { this.value = value; }
	}
}
