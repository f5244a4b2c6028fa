// Stand-in of NGUI's NGUIMath: the layout arithmetic its widgets, panels and scroll views use.
using UnityEngine;

public static class NGUIMath {
	/// <summary>Where a pivot sits within a rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv) {
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>Offset that moves the rectangle inside the area (or the area inside the rectangle when it is larger).</summary>
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea) {
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x;
		float contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x;
		float areaY = maxArea.y - minArea.y;
		if (contentX > areaX) {
			float diff = contentX - areaX;
			minArea.x -= diff;
			maxArea.x += diff;
		}
		if (contentY > areaY) {
			float diff = contentY - areaY;
			minArea.y -= diff;
			maxArea.y += diff;
		}
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	/// <summary>Bounds of the enabled widgets under trans, in trans's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) {
		return CalculateRelativeWidgetBounds(trans, trans, false);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) {
		return CalculateRelativeWidgetBounds(relativeTo, content, false);
	}

	/// <summary>Bounds of the widgets under content (active ones unless considerInactive), in relativeTo's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive) {
		if (content != null && relativeTo != null) {
			bool isSet = false;
			Vector3 vMin = Vector3.zero;
			Vector3 vMax = Vector3.zero;
			Collect(relativeTo, content, considerInactive, true, ref vMin, ref vMax, ref isSet);
			if (isSet) {
				Bounds b = new Bounds(vMin, Vector3.zero);
				b.Encapsulate(vMax);
				return b;
			}
		}
		return new Bounds(Vector3.zero, Vector3.zero);
	}

	static void Collect(Transform relativeTo, Transform content, bool considerInactive, bool isRoot, ref Vector3 vMin, ref Vector3 vMax, ref bool isSet) {
		if (content == null) return;
		if (!considerInactive && !content.gameObject.activeInHierarchy) return;
		// A panel below the root clips its own content, which is not measured here.
		if (!isRoot && content.GetComponents<UIPanel>().Length > 0) return;
		UIWidget w = content.GetComponents<UIWidget>().Length > 0 ? content.GetComponents<UIWidget>()[0] : null;
		if (w != null && (w.enabled || considerInactive)) {
			Vector3[] corners = w.worldCorners;
			for (int j = 0; j < 4; ++j) {
				Vector3 v = relativeTo.InverseTransformPoint(corners[j]);
				if (!isSet) {
					isSet = true;
					vMin = v;
					vMax = v;
				} else {
					vMin = Vector3.Min(vMin, v);
					vMax = Vector3.Max(vMax, v);
				}
			}
		}
		for (int i = 0, imax = content.childCount; i < imax; ++i)
			Collect(relativeTo, content.GetChild(i), considerInactive, false, ref vMin, ref vMax, ref isSet);
	}

	/// <summary>Framerate-independent spring towards the target.</summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) {
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	public static float SpringLerp(float strength, float deltaTime) {
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
		return cumulative;
	}
}
