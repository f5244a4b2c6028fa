// Stand-in of Unity's Transform: position/rotation/scale as plain state, the parent and children hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; hasChanged = true; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; hasChanged = true; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public bool hasChanged { get; set; }

		public Vector3 position {
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { localPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// This stub multiplies scales component by component and ignores the parent's rotation, so
		/// under a rotated, non-uniformly scaled parent the result differs from Unity's.
		/// </summary>
		public Vector3 lossyScale { get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		// Hierarchy
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if ((object)p == (object)m_Parent) return;
			for (Transform t = p; (object)t != null; t = t.m_Parent) if ((object)t == this) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if ((object)p != null) p.m_Children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				if ((object)p != null) {
					Vector3 ps = p.lossyScale;
					m_LocalScale = new Vector3(ps.x == 0f ? scale.x : scale.x / ps.x, ps.y == 0f ? scale.y : scale.y / ps.y, ps.z == 0f ? scale.z : scale.z / ps.z);
				} else m_LocalScale = scale;
			}
			if (was != gameObject.activeInHierarchy) Lifecycle.ActivationChanged(gameObject, !was);
		}
		public Transform root { get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) continue;
				Transform found = null;
				foreach (Transform c in t.m_Children) if (c.gameObject.name == part) { found = c; break; }
				// A placeholder's named child is art too: asked for, it is there, a placeholder itself.
				if ((object)found == null && t.gameObject.m_Placeholder && !t.gameObject.m_Destroyed) found = Lifecycle.PlaceholderChild(t.gameObject, part);
				if ((object)found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}
}
