// Stand-in of NGUI's TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	UIWidget cachedWidget {
		get {
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget;
		}
	}

	public Color value {
		// Only a UIWidget is tinted in this stub. NGUI's TweenColor can also drive a Light, a
		// SpriteRenderer or a renderer's material.
		get { return cachedWidget != null ? cachedWidget.color : Color.white; }
		set { if (cachedWidget != null) cachedWidget.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		if (duration <= 0f) {
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
