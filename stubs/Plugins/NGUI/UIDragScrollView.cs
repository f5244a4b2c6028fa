// Stand-in of NGUI's UIDragScrollView: forwards presses and drags on its object to the scroll view (found in the parents when not set).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour {
	UIScrollView mScroll;

	public UIScrollView scrollView {
		get {
			if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(transform);
			return mScroll;
		}
		set { mScroll = value; }
	}

	void OnPress(bool pressed) {
		UIScrollView sv = scrollView;
		if (sv != null && enabled && gameObject.activeInHierarchy) sv.Press(pressed);
	}

	void OnDrag(Vector2 delta) {
		UIScrollView sv = scrollView;
		if (sv != null && enabled && gameObject.activeInHierarchy) sv.Drag();
	}
}
