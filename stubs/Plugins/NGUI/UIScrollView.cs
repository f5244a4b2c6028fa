// Stand-in of NGUI's UIScrollView: moves its panel's content (transform plus clip offset), keeps it in bounds and syncs its scroll bars; nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour {
	public enum Movement {
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public enum DragEffect {
		None,
		Momentum,
		MomentumAndSpring,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public OnDragNotification onDragFinished;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected bool mPressed = false;
	protected Bounds mBounds;
	protected bool mCalculatedBounds = false;
	protected bool mIgnoreCallbacks = false;
	protected bool mDragStarted = false;

	public UIPanel panel {
		get { Init(); return mPanel; }
	}

	/// <summary>Bounds of the content widgets in the scroll view's space, cached until invalidated.</summary>
	public virtual Bounds bounds {
		get {
			if (!mCalculatedBounds) {
				Init();
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	public bool canMoveHorizontally {
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
	}

	public bool canMoveVertically {
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
	}

	void Awake() { Init(); }

	void Init() {
		if (mTrans == null) mTrans = transform;
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
	}

	void OnEnable() { HookScrollBars(); }

	void Start() { HookScrollBars(); }

	/// <summary>Listens to the scroll bars (once each).</summary>
	void HookScrollBars() {
		Init();
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
	}

	void OnDisable() {
		if (horizontalScrollBar != null) EventDelegate.Remove(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Remove(verticalScrollBar.onChange, OnScrollBar);
	}

	/// <summary>A scroll bar moved: scroll to match.</summary>
	void OnScrollBar() {
		if (mIgnoreCallbacks) return;
		mIgnoreCallbacks = true;
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
		SetDragAmount(x, y, false);
		mIgnoreCallbacks = false;
	}

	/// <summary>Stops a running spring.</summary>
	public void DisableSpring() {
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	public bool RestrictWithinBounds(bool instant) {
		return RestrictWithinBounds(instant, true, true);
	}

	/// <summary>Moves the content back inside the clip region, at once or with a spring. Returns whether it was out.</summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical) {
		Init();
		Bounds b = bounds;
		Vector3 constraint = mPanel.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;
		if (constraint.sqrMagnitude > 0.1f) {
			if (!instant && dragEffect == DragEffect.MomentumAndSpring) {
				Vector3 pos = mTrans.localPosition + constraint;
				pos.x = Mathf.Round(pos.x);
				pos.y = Mathf.Round(pos.y);
				SpringPanel.Begin(mPanel.gameObject, pos, 13f);
			} else {
				MoveRelative(constraint);
			}
			return true;
		}
		return false;
	}

	/// <summary>Sets the scroll bars' values and sizes from where the content is.</summary>
	public void UpdateScrollbars(bool recalculateBounds) {
		Init();
		if (recalculateBounds) mCalculatedBounds = false;
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		Bounds b = bounds;
		Vector4 clip = mPanel.finalClipRegion;
		if (horizontalScrollBar != null && b.max.x > b.min.x) {
			float half = Mathf.Round(clip.z * 0.5f);
			if (mPanel.clipping == UIPanel.Clipping.SoftClip) half -= mPanel.clipSoftness.x;
			float contentMin = (clip.x - half) - b.min.x;
			float contentMax = b.max.x - (clip.x + half);
			UpdateScrollbar(horizontalScrollBar, contentMin, contentMax, b.size.x, half * 2f, false);
		}
		if (verticalScrollBar != null && b.max.y > b.min.y) {
			float half = Mathf.Round(clip.w * 0.5f);
			if (mPanel.clipping == UIPanel.Clipping.SoftClip) half -= mPanel.clipSoftness.y;
			float contentMin = (clip.y - half) - b.min.y;
			float contentMax = b.max.y - (clip.y + half);
			UpdateScrollbar(verticalScrollBar, contentMin, contentMax, b.size.y, half * 2f, true);
		}
	}

	protected void UpdateScrollbar(UIProgressBar bar, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted) {
		bool ignore = mIgnoreCallbacks;
		mIgnoreCallbacks = true;
		if (viewSize >= contentSize) {
			contentMin = -contentMin;
			contentMax = -contentMax;
		}
		contentMin = Mathf.Clamp01(contentMin / contentSize);
		contentMax = Mathf.Clamp01(contentMax / contentSize);
		float padding = contentMin + contentMax;
		if (inverted) bar.value = padding > 0.001f ? 1f - contentMin / padding : 0f;
		else bar.value = padding > 0.001f ? contentMin / padding : 1f;
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = viewSize >= contentSize ? 1f : 1f - padding;
		mIgnoreCallbacks = ignore;
	}

	/// <summary>Scrolls so that (x, y) of the scrollable range shows: 0,0 the top-left end, 1,1 the bottom-right end.</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars) {
		Init();
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = mPanel.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;
		if (mPanel.clipping == UIPanel.Clipping.SoftClip) {
			left -= mPanel.clipSoftness.x;
			right += mPanel.clipSoftness.x;
			bottom -= mPanel.clipSoftness.y;
			top += mPanel.clipSoftness.y;
		}
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);
		if (!updateScrollbars) {
			Vector3 pos = mTrans.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			mTrans.localPosition = pos;
		}
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;
		Vector4 cr = mPanel.baseClipRegion;
		mPanel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// <summary>Back to the start (the content pivot's corner).</summary>
	public void ResetPosition() {
		if (!gameObject.activeInHierarchy) return;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Scrolls to where the scroll bars say.</summary>
	public void UpdatePosition() {
		if (mIgnoreCallbacks || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		mIgnoreCallbacks = true;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : pv.x;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 1f - pv.y;
		SetDragAmount(x, y, false);
		UpdateScrollbars(true);
		mIgnoreCallbacks = false;
	}

	/// <summary>Moves the content by a local offset (the clip region stays over the same screen area).</summary>
	public virtual void MoveRelative(Vector3 relative) {
		Init();
		mTrans.localPosition += relative;
		Vector2 co = mPanel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		mPanel.clipOffset = co;
		UpdateScrollbars(false);
	}

	/// <summary>A touch on the content went down or up; on release the content is kept in bounds and onDragFinished runs.</summary>
	public void Press(bool pressed) {
		if (!enabled || !gameObject.activeInHierarchy) return;
		Init();
		if (pressed) {
			mPressed = true;
			mDragStarted = false;
			DisableSpring();
		} else if (mPressed) {
			mPressed = false;
			if (restrictWithinPanel && mPanel.clipping != UIPanel.Clipping.None)
				RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
			if (mDragStarted) {
				mDragStarted = false;
				if (onDragFinished != null) onDragFinished();
			}
		}
	}

	/// <summary>The pressed touch moved: the content follows it along the allowed axes.</summary>
	public void Drag() {
		if (!enabled || !mPressed || UICamera.currentTouch == null) return;
		mDragStarted = true;
		Vector2 d = UICamera.currentTouch.delta;
		Vector3 offset = new Vector3(canMoveHorizontally ? d.x : 0f, canMoveVertically ? d.y : 0f, 0f);
		MoveRelative(offset);
	}
}
