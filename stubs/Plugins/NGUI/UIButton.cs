// Stand-in of NGUI's UIButton: holds isEnabled, its normal and pressed sprite names and onClick delegates; OnClick executes them.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
	/// <summary>The button whose onClick is executing.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	[SerializeField] string mPressedSprite;
	[SerializeField] bool mIsEnabled = true;

	GameObject mTweenTarget;
	bool mPressed = false;

	/// <summary>Object whose sprite shows the state; the button's own object when not set.</summary>
	public GameObject tweenTarget {
		get { return mTweenTarget != null ? mTweenTarget : gameObject; }
		set { mTweenTarget = value; }
	}

	UISprite targetSprite { get { return tweenTarget.GetComponent<UISprite>(); } }

	/// <summary>Clickable when enabled and its collider (if any) is enabled; setting it switches the collider too.</summary>
	public bool isEnabled {
		get {
			if (!enabled || !mIsEnabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set {
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			if (!value) mPressed = false;
			UpdateSprite();
		}
	}

	/// <summary>Sprite shown when not pressed; setting it shows it on the target sprite.</summary>
	public string normalSprite {
		get { return mNormalSprite; }
		set { mNormalSprite = value; UpdateSprite(); }
	}

	public string pressedSprite {
		get { return mPressedSprite; }
		set { mPressedSprite = value; UpdateSprite(); }
	}

	void Awake() {
		if (string.IsNullOrEmpty(mNormalSprite)) {
			UISprite sp = targetSprite;
			if (sp != null) mNormalSprite = sp.spriteName;
		}
	}

	void UpdateSprite() {
		string sp = (mPressed && !string.IsNullOrEmpty(mPressedSprite)) ? mPressedSprite : mNormalSprite;
		UISprite sprite = targetSprite;
		if (sprite != null && !string.IsNullOrEmpty(sp)) sprite.spriteName = sp;
	}

	void OnPress(bool isPressed) {
		if (!isEnabled) return;
		mPressed = isPressed;
		UpdateSprite();
	}

	/// <summary>NGUI's click message: executes onClick when the button is enabled.</summary>
	void OnClick() {
		if (current == null && isEnabled) {
			current = this;
			try {
				EventDelegate.Execute(onClick);
			} finally {
				current = null;
			}
		}
	}
}
