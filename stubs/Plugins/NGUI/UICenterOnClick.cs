// Stand-in of NGUI's UICenterOnClick: a click on the object centres the scroll view on it.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour {
	void OnClick() {
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null) {
			if (center.enabled) center.CenterOn(transform);
			return;
		}
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null || panel.clipping == UIPanel.Clipping.None) return;
		UIScrollView sv = panel.GetComponent<UIScrollView>();
		Vector3 offset = -panel.cachedTransform.InverseTransformPoint(transform.position);
		if (sv != null && !sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
		if (sv != null && !sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;
		SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
	}
}
