// Stand-in of NGUI's UITable: Reposition places the (active) children in columns, each cell sized by its widgets' bounds.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour {
	public enum Direction {
		Down,
		Up,
	}

	public enum Sorting {
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;

	void Start() { Reposition(); }

	public List<Transform> GetChildList() {
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i) {
			Transform t = myTrans.GetChild(i);
			// Keeps children whose own active flag is set (activeSelf); NGUI's UITable tests
			// activeInHierarchy instead.
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		// Names are compared ordinally here, whereas NGUI's alphabetic sort uses culture-aware
		// string.Compare.
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	/// <summary>Lays the children out left to right, columns per row (0: one row), rows going down or up.</summary>
	public void Reposition() {
		// Lays out at once on each call; NGUI's UITable also has keepWithinPanel and onReposition,
		// which it applies after the layout, and this stub has neither.
		List<Transform> children = GetChildList();
		if (children.Count == 0) return;
		int rowsCount = columns > 0 ? (children.Count + columns - 1) / columns : 1;
		int colsCount = columns > 0 ? columns : children.Count;
		Bounds[,] bounds = new Bounds[rowsCount, colsCount];
		Bounds[] boundsCols = new Bounds[colsCount];
		Bounds[] boundsRows = new Bounds[rowsCount];
		int x = 0;
		int y = 0;
		foreach (Transform t in children) {
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t, !hideInactive);
			Vector3 scale = t.localScale;
			b.min = Vector3.Scale(b.min, scale);
			b.max = Vector3.Scale(b.max, scale);
			bounds[y, x] = b;
			boundsCols[x].Encapsulate(b);
			boundsRows[y].Encapsulate(b);
			if (++x >= colsCount) {
				x = 0;
				++y;
			}
		}
		x = 0;
		y = 0;
		float xOffset = 0f;
		float yOffset = 0f;
		Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);
		foreach (Transform t in children) {
			Bounds b = bounds[y, x];
			Bounds bc = boundsCols[x];
			Bounds br = boundsRows[y];
			Vector3 pos = t.localPosition;
			pos.x = xOffset + b.extents.x - b.center.x;
			pos.x -= Mathf.Lerp(0f, b.max.x - b.min.x - bc.max.x + bc.min.x, po.x) - padding.x;
			if (direction == Direction.Down) {
				pos.y = -yOffset - b.extents.y - b.center.y;
				pos.y += Mathf.Lerp(b.max.y - b.min.y - br.max.y + br.min.y, 0f, po.y) - padding.y;
			} else {
				pos.y = yOffset + b.extents.y - b.center.y;
				pos.y -= Mathf.Lerp(0f, b.max.y - b.min.y - br.max.y + br.min.y, po.y) - padding.y;
			}
			t.localPosition = pos;
			xOffset += bc.size.x + padding.x * 2f;
			if (++x >= colsCount) {
				x = 0;
				++y;
				xOffset = 0f;
				yOffset += br.size.y + padding.y * 2f;
			}
		}
		if (pivot != UIWidget.Pivot.TopLeft) {
			po = NGUIMath.GetPivotOffset(pivot);
			Bounds all = NGUIMath.CalculateRelativeWidgetBounds(transform);
			float fx = Mathf.Lerp(0f, all.size.x, po.x);
			float fy = Mathf.Lerp(-all.size.y, 0f, po.y);
			foreach (Transform t in children) {
				Vector3 pos = t.localPosition;
				pos.x -= fx;
				pos.y -= fy;
				t.localPosition = pos;
			}
		}
	}
}
