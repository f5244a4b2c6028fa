// Stand-in of NGUI's UIInput: holds the typed value (shown on its label), notifies onChange and, on Submit, onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour {
	/// <summary>The input whose onChange or onSubmit is executing.</summary>
	public static UIInput current;

	public UILabel label;
	public int characterLimit = 0;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue = "";
	[SerializeField] protected string mDefaultText = "";

	/// <summary>The typed text, cut to characterLimit; a change executes onChange.</summary>
	public string value {
		get { return mValue; }
		set {
			if (value == null) value = "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			Execute(onChange);
		}
	}

	/// <summary>Text the label shows while the value is empty.</summary>
	public string defaultText {
		get { return mDefaultText; }
		set { mDefaultText = value; UpdateLabel(); }
	}

	void Start() { UpdateLabel(); }

	/// <summary>Ends the typing as the Enter key does: executes onSubmit.</summary>
	public void Submit() { Execute(onSubmit); }

	void Execute(List<EventDelegate> list) {
		UIInput prev = current;
		current = this;
		try {
			EventDelegate.Execute(list);
		} finally {
			current = prev;
		}
	}

	void UpdateLabel() {
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}
}
