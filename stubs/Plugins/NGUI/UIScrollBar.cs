// Stand-in of NGUI's UIScrollBar: a slider whose bar size shows the visible part of a scroll view.
using UnityEngine;

public class UIScrollBar : UISlider {
	[SerializeField] protected float mSize = 1f;

	/// <summary>Visible part of the content, 0 to 1.</summary>
	public float barSize {
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
