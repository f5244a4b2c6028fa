// Stand-in of LeanTween's LTDescr: one tween of a GameObject (position, scale, rotation or a value), its ease, delay and callbacks; LeanTween advances it each frame.
using System;
using System.Collections;
using UnityEngine;

public class LTDescr {
	public int id;
	public float delay;
	public float time;
	public GameObject trans;

	internal string kind;
	internal Vector3 from;
	internal Vector3 to;
	internal Vector3 point;
	public LeanTweenType tweenType = LeanTweenType.linear;
	internal bool useEstimatedTime;
	internal bool initialized;
	internal float passed;
	internal Action onComplete;
	internal Hashtable optional;
	internal Action<float> onUpdateFloat;
	internal Action<Vector3> onUpdateVector3;
	internal string onUpdateMessage;
	Quaternion startRotation;
	Vector3 startPosition;

	public LTDescr setEase(LeanTweenType easeType) { tweenType = easeType; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
	// The point, local to the object, that rotateAround turns it about.
	public LTDescr setPoint(Vector3 point) { this.point = point; return this; }

	// Advances by dt; true when the tween has ended.
	internal bool Update(float dt) {
		if (trans == null) return true;
		if (delay > 0f) {
			delay -= dt;
			if (delay > 0f) return false;
			dt = -delay;
			delay = 0f;
		}
		Transform t = trans.transform;
		if (!initialized) {
			initialized = true;
			startRotation = t.localRotation;
			startPosition = t.localPosition;
			// Moves and scales start from where the object is when the delay ends.
			if (kind == "move") from = t.position;
			else if (kind == "moveLocal") from = t.localPosition;
			else if (kind == "moveLocalX") from = new Vector3(t.localPosition.x, 0f, 0f);
			else if (kind == "moveLocalY") from = new Vector3(t.localPosition.y, 0f, 0f);
			else if (kind == "scale") from = t.localScale;
		}
		passed += dt;
		float ratio = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
		Apply(t, Ease(tweenType, ratio));
		if (ratio < 1f) return false;
		Complete();
		return true;
	}

	void Apply(Transform t, float e) {
		Vector3 v = from + (to - from) * e;
		switch (kind) {
		case "move": t.position = v; break;
		case "moveLocal": t.localPosition = v; break;
		case "moveLocalX": t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z); break;
		case "moveLocalY": t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z); break;
		case "scale": t.localScale = v; break;
		case "rotateAround": {
				Quaternion turn = Quaternion.AngleAxis(to.x * e, from);
				t.localRotation = startRotation * turn;
				t.localPosition = startPosition + startRotation * (point - turn * point);
				break;
			}
		default:
			if (onUpdateFloat != null) onUpdateFloat(v.x);
			if (onUpdateVector3 != null) onUpdateVector3(v);
			if (onUpdateMessage != null) trans.SendMessage(onUpdateMessage, v.x, SendMessageOptions.DontRequireReceiver);
			break;
		}
	}

	void Complete() {
		if (onComplete != null) onComplete();
		if (optional == null || !optional.Contains("onComplete")) return;
		object callback = optional["onComplete"];
		if (callback is Action) {
			((Action)callback)();
		} else if (callback is string) {
			GameObject target = optional.Contains("onCompleteTarget") ? (GameObject)optional["onCompleteTarget"] : trans;
			if (target != null) target.SendMessage((string)callback, SendMessageOptions.DontRequireReceiver);
		}
	}

	static float Ease(LeanTweenType ease, float t) {
		switch (ease) {
		case LeanTweenType.easeInQuad: return t * t;
		case LeanTweenType.easeOutQuad: return -t * (t - 2f);
		case LeanTweenType.easeOutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
		case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case LeanTweenType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
		case LeanTweenType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case LeanTweenType.easeOutBack: { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
		case LeanTweenType.easeOutBounce: return Bounce(t);
		case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) * 0.5f : Bounce(2f * t - 1f) * 0.5f + 0.5f;
		// Out to the end value and back, settling on the start.
		case LeanTweenType.punch: return t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
		}
		// Other ease types fall back to linear here. Real LeanTween applies each of its own
		// curves.
		return t;
	}

	static float Bounce(float t) {
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
