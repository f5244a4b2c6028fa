// Stand-in of NGUI's UIToggle: holds its checked state (radio group aware) and notifies onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour {
	/// <summary>Enabled toggles, for radio groups.</summary>
	public static List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange is executing.</summary>
	public static UIToggle current;

	public int group = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive = false;

	/// <summary>Checked state; checking a grouped toggle unchecks the others of its group.</summary>
	public bool value {
		get { return mIsActive; }
		set { Set(value); }
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>NGUI's click message: flips the state (a checked radio option stays checked).</summary>
	void OnClick() {
		if (!enabled) return;
		if (group != 0 && mIsActive) return;
		value = !mIsActive;
	}

	void Set(bool state) {
		if (mIsActive == state) return;
		if (state && group != 0) {
			for (int i = list.Count - 1; i >= 0; --i) {
				UIToggle other = list[i];
				if (other != this && other != null && other.group == group) other.Set(false);
			}
		}
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		try {
			EventDelegate.Execute(onChange);
		} finally {
			current = prev;
		}
	}
}
