// Stand-in of NGUI's UIGrid: Reposition places the (active) children in fixed-size cells, sorted as its options say.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public enum Arrangement {
		Horizontal,
		Vertical,
	}

	public enum Sorting {
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	/// <summary>The children the grid lays out, in layout order.</summary>
	public List<Transform> GetChildList() {
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i) {
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) Sort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) Sort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) Sort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	/// <summary>Stable sort, so equal keys keep the child order.</summary>
	static void Sort(List<Transform> list, System.Comparison<Transform> cmp) {
		// NGUI's UIGrid sorts the child list with List.Sort, which is not stable, so children with
		// equal keys may change order there; this stub's insertion sort keeps them in child order.
		List<Transform> copy = new List<Transform>(list);
		list.Clear();
		foreach (Transform t in copy) {
			int at = list.Count;
			while (at > 0 && cmp(list[at - 1], t) > 0) --at;
			list.Insert(at, t);
		}
	}

	/// <summary>Lays out the children: maxPerLine per row (Horizontal) or column (Vertical), then shifts by the pivot.</summary>
	public void Reposition() {
		List<Transform> list = GetChildList();
		int x = 0;
		int y = 0;
		int maxX = 0;
		int maxY = 0;
		foreach (Transform t in list) {
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				++y;
			}
		}
		if (pivot != UIWidget.Pivot.TopLeft) {
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal) {
				fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
				fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
			} else {
				fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
				fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
			}
			foreach (Transform t in list) {
				Vector3 pos = t.localPosition;
				pos.x -= fx;
				pos.y -= fy;
				t.localPosition = pos;
			}
		}
	}
}
