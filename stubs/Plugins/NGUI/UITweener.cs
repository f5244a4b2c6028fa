// Stand-in of NGUI's UITweener: moves a value from 'from' to 'to' over frames (Time.deltaTime, or unscaled when ignoreTimeScale), then fires onFinished and callWhenFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method {
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style {
		Once,
		Loop,
		PingPong,
	}

	/// <summary>The tween whose finish callbacks are running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public bool steeperCurves = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	GameObject mEventReceiver;
	string mCallWhenFinished;

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	/// <summary>Object that gets the callWhenFinished message.</summary>
	public GameObject eventReceiver {
		get { return mEventReceiver; }
		set { mEventReceiver = value; }
	}

	/// <summary>Name of the method sent to eventReceiver when the tween finishes.</summary>
	public string callWhenFinished {
		get { return mCallWhenFinished; }
		set { mCallWhenFinished = value; }
	}

	/// <summary>Factor change per second: 1/duration, negative when playing in reverse.</summary>
	public float amountPerDelta {
		get {
			if (mDuration != duration) {
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	protected virtual void Start() { Update(); }

	void Update() {
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) {
			mStarted = true;
			mDelayLeft = delay;
			// The frame that starts the tween only starts it.
			delta = 0f;
		}
		if (mDelayLeft > 0f) {
			mDelayLeft -= delta;
			return;
		}
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		} else {
			Sample(mFactor, false);
		}
	}

	/// <summary>Runs onFinished (one-shot entries once) and sends callWhenFinished to eventReceiver.</summary>
	void Finish() {
		if (current != null) return;
		current = this;
		try {
			EventDelegate.Execute(onFinished);
			if (mEventReceiver != null && !string.IsNullOrEmpty(mCallWhenFinished))
				mEventReceiver.SendMessage(mCallWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		} finally {
			current = null;
		}
	}

	void OnDisable() { mStarted = false; }

	/// <summary>Applies the eased factor to the tweened value.</summary>
	public void Sample(float factor, bool isFinished) {
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) {
			val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
			if (steeperCurves) val *= val;
		} else if (method == Method.EaseOut) {
			val = Mathf.Sin(0.5f * Mathf.PI * val);
			if (steeperCurves) {
				val = 1f - val;
				val = 1f - val * val;
			}
		} else if (method == Method.EaseInOut) {
			const float pi2 = Mathf.PI * 2f;
			val = val - Mathf.Sin(val * pi2) / pi2;
			if (steeperCurves) {
				val = val * 2f - 1f;
				float sign = Mathf.Sign(val);
				val = 1f - Mathf.Abs(val);
				val = 1f - val * val;
				val = sign * val * 0.5f + 0.5f;
			}
		} else if (method == Method.BounceIn) {
			val = BounceLogic(val);
		} else if (method == Method.BounceOut) {
			val = 1f - BounceLogic(1f - val);
		}
		OnUpdate(val, isFinished);
	}

	float BounceLogic(float val) {
		if (val < 0.363636f) val = 7.5685f * val * val;
		else if (val < 0.727272f) val = 7.5625f * (val -= 0.545454f) * val + 0.75f;
		else if (val < 0.90909f) val = 7.5625f * (val -= 0.818181f) * val + 0.9375f;
		else val = 7.5625f * (val -= 0.9545454f) * val + 0.984375f;
		return val;
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }

	/// <summary>Plays from the current factor towards 'to' (forward) or 'from' (reverse).</summary>
	public void Play(bool forward) {
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}

	/// <summary>Back to the start of the current direction, value included.</summary>
	public void ResetToBeginning() {
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Gets or adds the tween on go and restarts it forward over duration (at once when duration is 0).</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.mEventReceiver = null;
		comp.mCallWhenFinished = null;
		comp.enabled = true;
		if (duration <= 0f) {
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
