// Stand-in of NGUI's UICenterOnChild: after a drag (or on CenterOn) springs the scroll view so the nearest child is centred, then calls onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour {
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	void Start() { Recenter(); }

	void OnDragFinished() {
		if (enabled) Recenter();
	}

	/// <summary>Finds the scroll view above and listens to its drags (once).</summary>
	bool FindScrollView() {
		if (mScrollView != null) return true;
		// The scroll view the art puts above it: one an object holds (none is supplied to a placeholder here).
		for (Transform t = transform; t != null && mScrollView == null; t = t.parent)
			if (t.gameObject.GetComponents<UIScrollView>().Length > 0) mScrollView = t.gameObject.GetComponents<UIScrollView>()[0];
		if (mScrollView == null) return false;
		mScrollView.onDragFinished += OnDragFinished;
		return true;
	}

	Vector3 PanelCenter() {
		Vector3[] corners = mScrollView.panel.worldCorners;
		return (corners[2] + corners[0]) * 0.5f;
	}

	/// <summary>Centres on the active child nearest to the panel's centre.</summary>
	public void Recenter() {
		if (!FindScrollView()) {
			enabled = false;
			return;
		}
		Transform trans = transform;
		if (trans.childCount == 0) return;
		Vector3 panelCenter = PanelCenter();
		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0, imax = trans.childCount; i < imax; ++i) {
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqrDist = (t.position - panelCenter).sqrMagnitude;
			if (sqrDist < min) {
				min = sqrDist;
				closest = t;
			}
		}
		CenterOn(closest, panelCenter);
	}

	void CenterOn(Transform target, Vector3 panelCenter) {
		if (target != null && mScrollView != null && mScrollView.panel != null) {
			Transform panelTrans = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;
			Vector3 cp = panelTrans.InverseTransformPoint(target.position);
			Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
			Vector3 localOffset = cp - cc;
			if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!mScrollView.canMoveVertically) localOffset.y = 0f;
			localOffset.z = 0f;
			SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		} else {
			mCenteredObject = null;
		}
		if (onCenter != null) onCenter(mCenteredObject);
	}

	/// <summary>Springs the scroll view so target is centred.</summary>
	public void CenterOn(Transform target) {
		if (FindScrollView() && mScrollView.panel != null) CenterOn(target, PanelCenter());
	}
}
