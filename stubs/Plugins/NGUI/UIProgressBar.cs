// Stand-in of NGUI's UIProgressBar: holds a 0..1 value, fills its foreground sprite and notifies onChange; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
	/// <summary>The bar whose onChange is executing.</summary>
	public static UIProgressBar current;

	public Transform thumb;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;

	public UIWidget foregroundWidget {
		get { return mFG; }
		set { mFG = value; ForceUpdate(); }
	}

	/// <summary>0 to 1; a change executes onChange.</summary>
	public float value {
		get { return mValue; }
		set { Set(value, true); }
	}

	/// <summary>Alpha of the bar's widgets.</summary>
	public float alpha {
		get {
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set {
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
			if (thumb != null) {
				UIWidget w = thumb.GetComponent<UIWidget>();
				if (w != null) w.alpha = value;
			}
		}
	}

	protected void Set(float input, bool notify) {
		float val = Mathf.Clamp01(input);
		if (mValue == val) return;
		mValue = val;
		ForceUpdate();
		if (notify) {
			UIProgressBar prev = current;
			current = this;
			try {
				EventDelegate.Execute(onChange);
			} finally {
				current = prev;
			}
		}
	}

	/// <summary>Shows the value on a filled foreground sprite.</summary>
	public virtual void ForceUpdate() {
		UIBasicSprite sprite = mFG as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = value;
	}
}
