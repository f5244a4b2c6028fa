// Stand-in of Unity's Object: names, ids, Unity's fake null for destroyed objects, Destroy/Instantiate/Find statics.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int s_NextId;
		internal int m_InstanceID;
		internal bool m_Destroyed;
		string m_Name;

		public Object() { m_InstanceID = ++s_NextId; m_Name = ""; }

		public string name { get { return GetName(); } set { SetName(value); } }

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public int GetInstanceID() { return m_InstanceID; }

		// A fresh copy of this object (instance id renewed); used by Instantiate.
		internal Object CloneShallow() {
			Object o = (Object)MemberwiseClone();
			o.m_InstanceID = ++s_NextId;
			o.m_Destroyed = false;
			return o;
		}
		// Instantiate of an asset (material, texture…): a copy that shares no mutable state with the original.
		internal virtual Object CloneAsset() { return CloneShallow(); }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y) {
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other) {
			if (other == null) return m_Destroyed;
			return ReferenceEquals(this, other);
		}
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Lifecycle.RequestDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Lifecycle.DestroyNow(obj); }
		/// <summary>
		/// The flag is ignored here, unlike Unity, which refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Lifecycle.DestroyNow(obj); }

		public static Object Instantiate(Object original) { return Lifecycle.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Lifecycle.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Lifecycle.Instantiate(original, null, null); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go == null) return;
			// A child object marks its root here, unlike Unity, which only accepts root objects
			// and warns about any other.
			go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (Object o in Lifecycle.FindObjects(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Lifecycle.FindObjects(type)).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> list = new List<T>();
			foreach (Object o in Lifecycle.FindObjects(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
	}
}
