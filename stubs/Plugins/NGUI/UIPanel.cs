// Stand-in of NGUI's UIPanel: holds alpha and the clip region, and answers visibility against it; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect {
	public enum Clipping {
		None,
		TextureMask,
		SoftClip,
		ConstrainButDontClip,
	}

	[SerializeField] float mAlpha = 1f;
	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public bool widgetsAreStatic = false;
	public bool softBorderPadding = true;

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Clipping clipping {
		get { return mClipping; }
		set { mClipping = value; }
	}

	/// <summary>Clip rectangle (centre x, centre y, width, height) in the panel's local space, before the offset.</summary>
	public Vector4 baseClipRegion {
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>NGUI's older name of baseClipRegion.</summary>
	public Vector4 clipRange {
		get { return baseClipRegion; }
		set { baseClipRegion = value; }
	}

	public Vector2 clipOffset {
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	public Vector2 clipSoftness {
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	/// <summary>The visible area: the clip region moved by the offset, or the screen when nothing is clipped.</summary>
	public Vector4 finalClipRegion {
		get {
			if (mClipping == Clipping.None) {
				Vector2 size = GetViewSize();
				return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
			}
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	/// <summary>Corners of the visible area in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners {
		get {
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z;
			float y0 = cr.y - 0.5f * cr.w;
			float x1 = x0 + cr.z;
			float y1 = y0 + cr.w;
			Transform t = cachedTransform;
			return new Vector3[] {
				t.TransformPoint(x0, y0, 0f),
				t.TransformPoint(x0, y1, 0f),
				t.TransformPoint(x1, y1, 0f),
				t.TransformPoint(x1, y0, 0f),
			};
		}
	}

	/// <summary>Size of the clip region, or of the screen when nothing is clipped.</summary>
	public Vector2 GetViewSize() {
		if (mClipping != Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		return new Vector2(Screen.width, Screen.height);
	}

	/// <summary>Whether a world position falls inside the visible area.</summary>
	public bool IsVisible(Vector3 worldPos) {
		if (mAlpha < 0.001f) return false;
		if (mClipping == Clipping.None || mClipping == Clipping.ConstrainButDontClip) return true;
		Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
		Vector4 cr = finalClipRegion;
		return local.x >= cr.x - 0.5f * cr.z && local.x <= cr.x + 0.5f * cr.z &&
			local.y >= cr.y - 0.5f * cr.w && local.y <= cr.y + 0.5f * cr.w;
	}

	/// <summary>Offset that moves the rectangle (min, max, in panel space) back inside the visible area.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) {
		Vector4 cr = finalClipRegion;
		float offsetX = cr.z * 0.5f;
		float offsetY = cr.w * 0.5f;
		Vector2 minArea = new Vector2(cr.x - offsetX, cr.y - offsetY);
		Vector2 maxArea = new Vector2(cr.x + offsetX, cr.y + offsetY);
		if (softBorderPadding && mClipping == Clipping.SoftClip) {
			minArea.x += mClipSoftness.x;
			minArea.y += mClipSoftness.y;
			maxArea.x -= mClipSoftness.x;
			maxArea.y -= mClipSoftness.y;
		}
		Vector2 offset = NGUIMath.ConstrainRect(min, max, minArea, maxArea);
		return new Vector3(offset.x, offset.y, 0f);
	}
}
