// Stand-in of Unity's GameObject: components, active state down the hierarchy, messages, Find by path.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		// Scene or prefab art that isn't written: asked for a game or NGUI script it lacks, it gets it (Lifecycle.Supply).
		internal bool m_Placeholder;
		internal bool m_DontDestroyOnLoad;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components) {
			base.SetName(name);
			m_IsAsset = Lifecycle.s_CreatingAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Lifecycle.Register(this);
			if (components != null) foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept here; Unity rejects a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here; Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		/// <summary>
		/// A plain string comparison here; Unity logs an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy {
			get {
				if (!m_ActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}
		// Unity 4: reading is activeInHierarchy, writing is SetActive.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) Lifecycle.ActivationChanged(this, !was);
		}
		public void SetActiveRecursively(bool state) {
			foreach (Transform t in m_Transform.m_Children.ToArray()) t.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		// Components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Lifecycle.AddComponent(this, componentType, true); }
		public Component AddComponent(string className) {
			Type t = Lifecycle.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		/// <summary>
		/// Unity returns null when the type is absent; here a placeholder object is given the
		/// component instead (Lifecycle.Supply).
		/// </summary>
		public Component GetComponent(Type type) { return Own(type) ?? Lifecycle.Supply(this, type); }
		internal Component Own(Type type) {
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) {
			foreach (Component c in m_Components) if (!c.m_Destroyed && Lifecycle.TypeNamed(c.GetType(), type)) return c;
			return null;
		}
		public Component[] GetComponents(Type type) {
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) {
			Component c = OwnInChildren(type, includeInactive);
			// Unlike Unity, a miss asks placeholders for the component: first this object, then
			// the innermost placeholder below it.
			if (c == null && Lifecycle.Supply(this, type) != null) c = OwnInChildren(type, includeInactive);
			// An object the game made, holding a prefab's copy: the copy's art carries the script.
			GameObject art = c == null && !m_Placeholder ? PlaceholderInChildren(includeInactive) : null;
			if (art != null && Lifecycle.Supply(art, type) != null) c = OwnInChildren(type, includeInactive);
			return c;
		}
		GameObject PlaceholderInChildren(bool includeInactive) {
			foreach (Transform t in m_Transform.m_Children) {
				GameObject go = t.gameObject;
				if (!includeInactive && !go.activeInHierarchy) continue;
				// The innermost copy: a prefab's copy placed inside another's holds the art.
				GameObject inner = go.PlaceholderInChildren(includeInactive);
				if (inner != null) return inner;
				if (go.m_Placeholder) return go;
			}
			return null;
		}
		Component OwnInChildren(Type type, bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) return null;
			Component c = Own(type);
			if (c != null) return c;
			foreach (Transform t in m_Transform.m_Children) {
				c = t.gameObject.OwnInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<Component> list = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
			return result;
		}
		internal void CollectInChildren(Type type, bool includeInactive, List<Component> list) {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform t in m_Transform.m_Children) t.gameObject.CollectInChildren(type, includeInactive, list);
		}
		public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }
		public Component[] GetComponentsInParent(Type type, bool includeInactive) {
			List<Component> list = new List<Component>();
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(type));
			return list.ToArray();
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) {
			Component[] cs = GetComponentsInParent(typeof(T), includeInactive);
			T[] result = new T[cs.Length];
			for (int i = 0; i < cs.Length; i++) result[i] = (T)(object)cs[i];
			return result;
		}

		// Unity 4 shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Messages
		public void SendMessage(string methodName) { Lifecycle.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Lifecycle.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Lifecycle.SendMessage(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Lifecycle.SendMessage(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { Lifecycle.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { Lifecycle.BroadcastMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Lifecycle.BroadcastMessage(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Lifecycle.BroadcastMessage(this, methodName, parameter, true, options); }

		// Finding
		public static GameObject Find(string name) { return Lifecycle.FindByPath(name); }
		/// <summary>
		/// An undefined tag gives null here; Unity throws for a tag not defined in the tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Lifecycle.LiveObjects()) if (go.activeInHierarchy && go.m_Tag == tag) return go;
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Every primitive type gets a BoxCollider here; Unity gives Sphere a SphereCollider,
			// Capsule and Cylinder a CapsuleCollider, Plane and Quad a MeshCollider, and sets the
			// shape's mesh.
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
