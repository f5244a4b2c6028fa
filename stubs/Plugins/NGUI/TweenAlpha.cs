// Stand-in of NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	UIRect cachedRect {
		get {
			if (mRect == null) {
				mRect = GetComponent<UIRect>();
				if (mRect == null) mRect = GetComponentInChildren<UIRect>();
			}
			return mRect;
		}
	}

	public float value {
		get { return cachedRect != null ? cachedRect.alpha : 1f; }
		set { if (cachedRect != null) cachedRect.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f) {
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
