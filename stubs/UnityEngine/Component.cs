// Stand-in of Unity's Component: the part of a GameObject; forwards lookups and messages to it.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject m_GameObject;

		// Instantiate of an engine component: its state copied (game scripts are copied field by field in Lifecycle).
		internal virtual Component CloneComponent() { return (Component)CloneShallow(); }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		internal override string GetName() { return (object)m_GameObject == null ? base.GetName() : m_GameObject.name; }
		internal override void SetName(string value) { if ((object)m_GameObject == null) base.SetName(value); else m_GameObject.name = value; }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return m_GameObject.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return m_GameObject.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInParent(Type t) { return m_GameObject.GetComponentsInParent(t); }
		public Component[] GetComponentsInParent(Type t, bool includeInactive) { return m_GameObject.GetComponentsInParent(t, includeInactive); }
		public T[] GetComponentsInParent<T>() { return m_GameObject.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

		// Unity 4 shortcuts
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public ParticleSystem particleSystem { get { return m_GameObject.particleSystem; } }
		public Animation animation { get { return m_GameObject.animation; } }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }
	}
}
