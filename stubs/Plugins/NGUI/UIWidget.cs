// Stand-in of NGUI's UIWidget: holds colour, alpha, depth, size and pivot of a UI element; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect {
	public enum Pivot {
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource {
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	public Color color {
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}

	public override float alpha {
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Setting the pivot here only stores it, so the rectangle shifts around an unmoved transform;
	/// NGUI's UIWidget moves the transform so that the corners stay where they were.
	/// </summary>
	public Pivot pivot {
		get { return mPivot; }
		set { mPivot = value; }
	}

	/// <summary>Where the pivot sits within the rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int width {
		get { return mWidth; }
		set {
			mWidth = Mathf.Max(value, minWidth);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.Max(Mathf.RoundToInt(mWidth / aspectRatio), minHeight);
			MarkAsChanged();
		}
	}

	public int height {
		get { return mHeight; }
		set {
			mHeight = Mathf.Max(value, minHeight);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.Max(Mathf.RoundToInt(mHeight * aspectRatio), minWidth);
			MarkAsChanged();
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public void SetDimensions(int w, int h) {
		mWidth = Mathf.Max(w, minWidth);
		mHeight = Mathf.Max(h, minHeight);
		MarkAsChanged();
	}

	/// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] localCorners {
		get {
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public Vector3[] worldCorners {
		get {
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = cachedTransform.TransformPoint(c[i]);
			return c;
		}
	}

	public virtual Material material { get; set; }
	/// <summary>
	/// This stub's base getter gives null even when a material is set, and its setter ignores the
	/// value; NGUI's UIWidget returns the material's main texture.
	/// </summary>
	public virtual Texture mainTexture { get { return null; } set { } }
	public virtual Shader shader { get; set; }

	/// <summary>Set whenever something that would be redrawn changes.</summary>
	public bool hasChanged { get; set; }

	public virtual void MarkAsChanged() { hasChanged = true; }

	/// <summary>Sets the size to the natural size of the content, rounded to whole pixels.</summary>
	public virtual void MakePixelPerfect() {
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		cachedTransform.localPosition = pos;
		Vector3 ls = cachedTransform.localScale;
		cachedTransform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
	}
}
