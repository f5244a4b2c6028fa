// Stand-in of NGUI's NGUITools: the helpers the game calls (finding a component in the parents, marking widgets changed).
using UnityEngine;

public static class NGUITools {
	/// <summary>The component on the object or the nearest parent that has it.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component {
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component {
		for (Transform t = trans; t != null; t = t.parent) {
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>Tells the widgets under go that their parent changed (e.g. after a move to another panel).</summary>
	public static void MarkParentAsChanged(GameObject go) {
		if (go == null) return;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i) widgets[i].MarkAsChanged();
	}
}
