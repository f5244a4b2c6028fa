// Stand-in of NGUI's SpringPanel: springs a panel (and its scroll view) towards a target position over frames, then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour {
	public delegate void OnFinished();

	/// <summary>The spring whose onFinished is running.</summary>
	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;
	UIScrollView mDrag;

	void Update() { AdvanceTowardsPosition(); }

	protected virtual void AdvanceTowardsPosition() {
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		if (mDrag == null) mDrag = GetComponent<UIScrollView>();
		Transform trans = transform;
		bool trigger = false;
		Vector3 before = trans.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.unscaledDeltaTime);
		if ((after - target).sqrMagnitude < 0.01f) {
			after = target;
			enabled = false;
			trigger = true;
		}
		Vector3 offset = after - before;
		if (mDrag != null) {
			mDrag.MoveRelative(offset);
		} else {
			trans.localPosition = after;
			if (mPanel != null) {
				Vector2 cr = mPanel.clipOffset;
				cr.x -= offset.x;
				cr.y -= offset.y;
				mPanel.clipOffset = cr;
			}
		}
		if (trigger && onFinished != null) {
			current = this;
			try {
				onFinished();
			} finally {
				current = null;
			}
		}
	}

	/// <summary>Starts (or restarts) the spring of go's panel towards pos.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
