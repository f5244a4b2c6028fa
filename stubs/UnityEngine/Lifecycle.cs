// Engine stand-in's inner workings: the object registry, lifecycle calls by reflection, messages,
// coroutines, Invoke, Destroy, Instantiate and scene wiring. The public face is Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Lifecycle {
		internal static bool s_CreatingAsset;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
		internal static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		internal static bool s_InEndOfFrame;

		// How deep placeholders wire placeholders: deeper component fields stay null.
		const int kWireDepth = 4;
		const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// A due time has come (frame times add up in floats, so a hair early counts).
		internal static bool Due(float t) { return Time.time + 0.0001f >= t; }

		// ---- registry

		internal static void Register(GameObject go) { if (!go.m_IsAsset) s_Objects.Add(go); }

		internal static List<GameObject> LiveObjects() {
			List<GameObject> list = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects) if (!go.m_Destroyed) list.Add(go);
			return list;
		}

		internal static void Compact() {
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Done);
			s_Invokes.RemoveAll(i => i.m_Cancelled);
		}

		internal static IEnumerable<Object> FindObjects(Type type) {
			foreach (GameObject go in LiveObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { yield return go; continue; }
				foreach (Component c in go.m_Components.ToArray()) if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static GameObject FindByPath(string path) {
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in LiveObjects()) {
				if (!go.activeInHierarchy) continue;
				Transform t = go.m_Transform;
				bool ok = true;
				for (int i = parts.Length - 1; i >= 0; i--) {
					if ((object)t == null || t.gameObject.name != parts[i]) { ok = false; break; }
					if (i > 0) t = t.m_Parent;
				}
				if (ok && rooted && (object)t.m_Parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types) if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		internal static bool TypeNamed(Type t, string name) {
			for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
			return false;
		}

		static void Hierarchy(GameObject go, bool onlyActiveChildren, List<GameObject> list) {
			list.Add(go);
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (!onlyActiveChildren || t.gameObject.m_ActiveSelf) Hierarchy(t.gameObject, onlyActiveChildren, list);
		}

		static List<MonoBehaviour> Behaviours(GameObject go) {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.m_Components) if (c is MonoBehaviour mb && !mb.m_Destroyed) list.Add(mb);
			return list;
		}

		// ---- reflection calls

		static MethodInfo[] Methods(Type type, string name) {
			lock (s_Methods) {
				if (!s_Methods.TryGetValue(type, out Dictionary<string, MethodInfo[]> byName)) {
					byName = new Dictionary<string, MethodInfo[]>();
					s_Methods[type] = byName;
				}
				if (!byName.TryGetValue(name, out MethodInfo[] found)) {
					List<MethodInfo> list = new List<MethodInfo>();
					for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
						foreach (MethodInfo m in t.GetMethods(kAll)) if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
					found = list.ToArray();
					byName[name] = found;
				}
				return found;
			}
		}

		static MethodInfo Method0(Type type, string name) {
			foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static bool HasMethod(MonoBehaviour mb, string name) { return Method0(mb.GetType(), name) != null; }

		// Picks the receiver of a message as Unity does: one argument when it fits, else none.
		static MethodInfo Pick(Type type, string name, object value, bool hasValue, out object[] args) {
			MethodInfo[] ms = Methods(type, name);
			args = null;
			if (ms.Length == 0) return null;
			if (hasValue) {
				foreach (MethodInfo m in ms) {
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != 1) continue;
					Type pt = ps[0].ParameterType;
					if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) { args = new object[] { value }; return m; }
				}
			}
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { args = new object[0]; return m; }
			if (!hasValue) {
				foreach (MethodInfo m in ms) {
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != 1) continue;
					Type pt = ps[0].ParameterType;
					args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
					return m;
				}
			}
			return null;
		}

		internal static object Run(MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e && m.ReturnType != typeof(void)) return StartCoroutine(mb, e, m.Name);
				return r;
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e, mb);
			} catch (Exception e) {
				Debug.LogException(e, mb);
			}
			return null;
		}

		// A lifecycle message (Awake, Start, Update…); an IEnumerator result runs as a coroutine.
		internal static void Call(MonoBehaviour mb, string name) {
			MethodInfo m = Method0(mb.GetType(), name);
			if (m != null) Run(mb, m, null);
		}

		internal static void CallWith(MonoBehaviour mb, string name, object value) {
			MethodInfo m = Pick(mb.GetType(), name, value, true, out object[] args);
			if (m != null) Run(mb, m, args);
		}

		// ---- messages

		static bool SendTo(GameObject go, string name, object value, bool hasValue) {
			bool found = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go.m_Components.ToArray()) {
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
				MethodInfo m = Pick(mb.GetType(), name, value, hasValue, out object[] args);
				if (m == null) continue;
				found = true;
				Run(mb, m, args);
			}
			return found;
		}

		static void NoReceiver(GameObject go, string name, SendMessageOptions options) {
			if (options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options) {
			if (!SendTo(go, name, value, hasValue)) NoReceiver(go, name, options);
		}

		internal static void BroadcastMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options) {
			List<GameObject> list = new List<GameObject>();
			Hierarchy(go, true, list);
			bool found = false;
			foreach (GameObject g in list) if (!g.m_Destroyed && SendTo(g, name, value, hasValue)) found = true;
			if (!found) NoReceiver(go, name, options);
		}

		// ---- components and activation

		static Type Concrete(Type t) {
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (!t.IsAbstract) return t;
			if (t == typeof(Renderer)) return typeof(MeshRenderer);
			return null;
		}

		internal static Component AddComponent(GameObject go, Type type, bool lifecycle) {
			if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("AddComponent: not a component type: " + type); return null; }
			if (type == typeof(Transform)) return go.m_Transform;
			Type concrete = Concrete(type);
			if (concrete == null) { Debug.LogError("AddComponent: cannot add abstract " + type.Name); return null; }
			foreach (RequireComponent rc in concrete.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && go.Own(req) == null) AddComponent(go, req, lifecycle);
			Component c = (Component)Activator.CreateInstance(concrete, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb) {
				s_Behaviours.Add(mb);
				if (lifecycle && !go.m_IsAsset && go.activeInHierarchy) Awaken(mb);
			}
			return c;
		}

		// A placeholder asked for a component it lacks: the art would carry it, so it gets it,
		// wired like the host's managers, awake when the object is active.
		internal static Component Supply(GameObject go, Type type) {
			if (!go.m_Placeholder || go.m_Destroyed || !typeof(Component).IsAssignableFrom(type) || Concrete(type) == null) return null;
			Component c = AddComponent(go, type, false);
			Wire(c, 0, new List<Type> { type });
			if (Engine.LayOut != null) Engine.LayOut(c);
			if (!go.m_IsAsset && go.activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(go)) Awaken(mb);
			return c;
		}

		static void Awaken(MonoBehaviour mb) {
			if (mb.m_Destroyed) return;
			if (!mb.m_Awoken) {
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Live && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) {
				mb.m_Live = true;
				Call(mb, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour mb) {
			if (!mb.m_Live) return;
			mb.m_Live = false;
			Call(mb, "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive) {
			if (go.m_IsAsset || go.m_Destroyed) return;
			List<GameObject> list = new List<GameObject>();
			Hierarchy(go, true, list);
			foreach (GameObject g in list) {
				foreach (MonoBehaviour mb in Behaviours(g)) {
					if (nowActive) {
						if (g.activeInHierarchy) Awaken(mb);
					} else {
						Sleep(mb);
						StopCoroutines(mb, c => true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			if (!(b is MonoBehaviour mb) || mb.m_Destroyed || (object)mb.m_GameObject == null) return;
			if (mb.m_GameObject.m_IsAsset || !mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled) Awaken(mb);
			else Sleep(mb);
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) {
			s_Invokes.Add(new InvokeCall { m_Owner = mb, m_MethodName = name, m_Due = Time.time + Math.Max(0f, time), m_Repeat = rate >= 0f, m_Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name) {
			foreach (InvokeCall i in s_Invokes) if (i.m_Owner == (object)mb && (name == null || i.m_MethodName == name)) i.m_Cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name) {
			foreach (InvokeCall i in s_Invokes) if (!i.m_Cancelled && i.m_Owner == (object)mb && i.m_MethodName == name) return true;
			return false;
		}

		internal static void RunInvokes() {
			foreach (InvokeCall i in s_Invokes.ToArray()) {
				if (i.m_Cancelled) continue;
				if (i.m_Owner.m_Destroyed) { i.m_Cancelled = true; continue; }
				if (!Due(i.m_Due) || !i.m_Owner.m_GameObject.activeInHierarchy) continue;
				MethodInfo m = Method0(i.m_Owner.GetType(), i.m_MethodName);
				if (i.m_Repeat) i.m_Due += i.m_Rate > 0f ? i.m_Rate : Engine.FrameTime;
				else i.m_Cancelled = true;
				if (m == null) {
					Debug.LogError("Trying to Invoke method: " + i.m_Owner.GetType().Name + "." + i.m_MethodName + " couldn't be called.");
					i.m_Cancelled = true;
					continue;
				}
				Run(i.m_Owner, m, null);
			}
			s_Invokes.RemoveAll(x => x.m_Cancelled);
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName) {
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (mb.m_Destroyed || mb.m_GameObject.m_IsAsset || !mb.m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = mb, m_Routine = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName, object value, bool hasValue) {
			MethodInfo m = Pick(mb.GetType(), methodName, value, hasValue, out object[] args);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			// As Unity: a method by that name that is no coroutine is simply called.
			if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Run(mb, m, args);
				return null;
			}
			IEnumerator e;
			try {
				e = (IEnumerator)m.Invoke(mb, args);
			} catch (TargetInvocationException ex) {
				Debug.LogException(ex.InnerException ?? ex, mb);
				return null;
			}
			return StartCoroutine(mb, e, methodName);
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which) {
			foreach (Coroutine c in s_Coroutines) if (!c.m_Done && c.m_Owner == (object)mb && which(c)) c.m_Done = true;
		}

		static void Step(Coroutine c) {
			while (!c.m_Done) {
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e, c.m_Owner);
					c.m_Done = true;
					return;
				}
				if (c.m_Done) return;
				if (!moved) {
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				c.m_WaitFrame = Time.frameCount;
				c.m_WaitInEnd = s_InEndOfFrame;
				if (y is WaitForSeconds w) c.m_WaitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		// A finished coroutine lets the ones waiting on it go on in the same frame, as Unity does.
		static void Finish(Coroutine c) {
			c.m_Done = true;
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (!w.m_Done && w.m_Wait == (object)c && !w.m_Owner.m_Destroyed && w.m_Owner.m_GameObject.activeInHierarchy) Step(w);
		}

		static bool Ready(Coroutine c) {
			object y = c.m_Wait;
			if (y is WaitForEndOfFrame) return false;
			if (y is WaitForSeconds) return Due(c.m_WaitUntil) && Time.frameCount > c.m_WaitFrame;
			if (y is Coroutine inner) return inner.m_Done;
			if (y is AsyncOperation op) return op.isDone;
			if (y is WWW www) return www.isDone;
			// Any other yield value, WaitForFixedUpdate included, resumes on the next frame here;
			// Unity resumes WaitForFixedUpdate after the next physics step.
			return Time.frameCount > c.m_WaitFrame;
		}

		internal static void ResumeCoroutines(bool endOfFrame) {
			s_InEndOfFrame = endOfFrame;
			foreach (Coroutine c in s_Coroutines.ToArray()) {
				if (c.m_Done) continue;
				MonoBehaviour mb = c.m_Owner;
				if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
				bool go;
				if (endOfFrame) go = c.m_Wait is WaitForEndOfFrame && (Time.frameCount > c.m_WaitFrame || !c.m_WaitInEnd);
				else go = Ready(c);
				if (go) Step(c);
			}
			s_InEndOfFrame = false;
			s_Coroutines.RemoveAll(x => x.m_Done);
		}

		// ---- destroy

		internal static void RequestDestroy(Object obj, float t) {
			if ((object)obj == null || obj.m_Destroyed) return;
			s_Destroys.Add(new PendingDestroy { m_Target = obj, m_Due = Time.time + Math.Max(0f, t) });
		}

		internal static void RunDestroys() {
			for (int guard = 0; guard < 16; guard++) {
				List<PendingDestroy> due = s_Destroys.FindAll(p => Due(p.m_Due));
				if (due.Count == 0) break;
				s_Destroys.RemoveAll(p => Due(p.m_Due));
				foreach (PendingDestroy p in due) DestroyNow(p.m_Target);
			}
			Compact();
		}

		internal static void DestroyNow(Object obj) {
			if ((object)obj == null || obj.m_Destroyed) return;
			// Asset objects are destroyed like scene ones here; Unity refuses Destroy on an asset
			// and logs an error.
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go) {
			List<GameObject> list = new List<GameObject>();
			Hierarchy(go, false, list);
			// What a script moves out while the hierarchy is put to sleep (a pool taking back its rows) stays, as in Unity.
			foreach (GameObject g in list) if (Within(g, go)) foreach (MonoBehaviour mb in Behaviours(g)) Sleep(mb);
			list.RemoveAll(g => !Within(g, go));
			foreach (GameObject g in list) foreach (MonoBehaviour mb in Behaviours(g)) if (mb.m_Awoken && !g.m_IsAsset) Call(mb, "OnDestroy");
			foreach (GameObject g in list) {
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) {
					c.m_Destroyed = true;
					if (c is MonoBehaviour mb) Forget(mb);
				}
			}
			Transform p = go.m_Transform.m_Parent;
			if ((object)p != null) p.m_Children.Remove(go.m_Transform);
		}

		static bool Within(GameObject g, GameObject root) {
			for (Transform t = g.m_Transform; (object)t != null; t = t.m_Parent) if ((object)t == (object)root.m_Transform) return true;
			return false;
		}

		static void DestroyComponent(Component c) {
			if (c is MonoBehaviour mb) {
				Sleep(mb);
				if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
				Forget(mb);
			}
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
		}

		static void Forget(MonoBehaviour mb) {
			StopCoroutines(mb, x => true);
			CancelInvoke(mb, null);
		}

		// ---- instantiate

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component comp) src = comp.m_GameObject;
			if ((object)src == null) {
				Object o = original.CloneAsset();
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> clones = new List<KeyValuePair<Component, Component>>();
			bool asset = s_CreatingAsset;
			s_CreatingAsset = false;
			GameObject root;
			try {
				root = CloneNode(src, null, map, clones);
			} finally {
				s_CreatingAsset = asset;
			}
			root.name = src.name + "(Clone)";
			root.m_Transform.position = position.HasValue ? position.Value : src.m_Transform.position;
			root.m_Transform.rotation = rotation.HasValue ? rotation.Value : src.m_Transform.rotation;
			foreach (KeyValuePair<Component, Component> p in clones) CopyFields(p.Value, p.Key, map);
			foreach (KeyValuePair<Component, Component> p in clones) Engine.Wire(p.Value);
			if (root.activeInHierarchy) ActivationChanged(root, true);
			return (Object)map[original];
		}

		static GameObject CloneNode(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> clones) {
			GameObject g = new GameObject(src.name);
			g.m_ActiveSelf = src.m_ActiveSelf;
			g.m_Placeholder = src.m_Placeholder;
			g.layer = src.layer;
			g.tag = src.tag;
			Transform t = g.m_Transform;
			if ((object)parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			t.localPosition = src.m_Transform.localPosition;
			t.localRotation = src.m_Transform.localRotation;
			t.localScale = src.m_Transform.localScale;
			map[src] = g;
			map[src.m_Transform] = t;
			foreach (Component c in src.m_Components.ToArray()) {
				if (c is Transform || c.m_Destroyed) continue;
				Component cc;
				if (c is MonoBehaviour) {
					// As Unity's serialization: a fresh script (field initializers run) given the serialized fields.
					cc = (Component)Activator.CreateInstance(c.GetType(), true);
					((MonoBehaviour)cc).m_Enabled = ((MonoBehaviour)c).m_Enabled;
					s_Behaviours.Add((MonoBehaviour)cc);
				} else {
					cc = c.CloneComponent();
				}
				cc.m_GameObject = g;
				g.m_Components.Add(cc);
				map[c] = cc;
				clones.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in src.m_Transform.m_Children.ToArray()) CloneNode(child.gameObject, t, map, clones);
			return g;
		}

		// Unity copies what it serializes: script fields that are public or [SerializeField], of serializable types;
		// engine components were copied whole. References into the copied hierarchy point at the copies.
		static void CopyFields(Component clone, Component original, Dictionary<object, object> map) {
			bool script = clone is MonoBehaviour;
			for (Type t = clone.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(kAll)) {
					if (f.IsStatic || f.IsLiteral) continue;
					if (script) {
						if (!IsSerialized(f) || !Serializable(f.FieldType, 0)) continue;
						f.SetValue(clone, CopyValue(f.GetValue(original), map, 0));
					} else {
						object v = f.GetValue(clone);
						if (v is Object || v is Array || (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)))
							f.SetValue(clone, CopyValue(v, map, 0));
					}
				}
			}
		}

		static bool Serializable(Type t, int depth) {
			if (depth > 7) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType(), depth + 1);
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], depth + 1);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth) {
			// A null stays null here; Unity's serializer gives a null field of a [Serializable]
			// class a new default instance in the copy.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object n) ? n : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
			if (depth > 7) return null;
			if (v is Array arr) {
				Array copy = (Array)arr.Clone();
				if (!t.GetElementType().IsPrimitive) for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) copy.Add(CopyValue(e, map, depth + 1));
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly) {
				object copy;
				// The copy keeps the value's runtime type; Unity's serializer copies by the
				// field's declared type, so a subclass instance comes back as the base class.
				try { copy = Activator.CreateInstance(t, true); } catch (MissingMethodException) { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(kAll))
						if (IsSerialized(f) && Serializable(f.FieldType, depth + 1)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		// ---- scene wiring placeholders

		internal static bool IsSerialized(FieldInfo f) {
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (f.IsPublic) return true;
			return f.IsDefined(typeof(SerializeField), true);
		}

		internal static void Wire(Component owner, int depth, List<Type> path) {
			if ((object)owner == null || owner.m_Destroyed || owner is Transform) return;
			for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				if (t.Assembly == typeof(Object).Assembly) break;
				foreach (FieldInfo f in t.GetFields(kAll)) {
					if (!IsSerialized(f)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(owner);
					if (v is Array entries && ft.IsArray && ft.GetArrayRank() == 1) {
						// A sized array's empty entries are art too: each gets a placeholder, named after the field and index.
						Type et = ft.GetElementType();
						bool go = et == typeof(GameObject);
						if (!go && (!typeof(Component).IsAssignableFrom(et) || depth >= kWireDepth || path.Contains(et) || Concrete(et) == null)) continue;
						for (int i = 0; i < entries.Length; i++) {
							if (entries.GetValue(i) != null) continue;
							GameObject child = Placeholder(owner, f.Name + "[" + i + "]", go ? null : et, depth, path);
							entries.SetValue(go ? child : et == typeof(Transform) ? child.m_Transform : child.Own(et), i);
						}
						continue;
					}
					// A script made with new belongs to no object: Unity's serialized reference replaces it.
					if (v != null && !(v is Component made && (object)made.m_GameObject == null)) continue;
					if (ft == typeof(string)) { f.SetValue(owner, ""); continue; }
					if (ft.IsArray && ft.GetArrayRank() == 1) { f.SetValue(owner, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(owner, Activator.CreateInstance(ft)); continue; }
					if (ft == typeof(GameObject)) { f.SetValue(owner, Placeholder(owner, f.Name, null, depth, path)); continue; }
					// An asset reference (an atlas…) gets a blank asset of its type.
					if (typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract) { f.SetValue(owner, ScriptableObject.CreateInstance(ft)); continue; }
					if (typeof(Component).IsAssignableFrom(ft)) {
						// A reference back to the type of an object above is, in the art, that object (a part's owner).
						if (path.Contains(ft)) { f.SetValue(owner, Above(owner, ft)); continue; }
						if (depth >= kWireDepth || Concrete(ft) == null) continue;
						GameObject child = Placeholder(owner, f.Name, ft, depth, path);
						f.SetValue(owner, ft == typeof(Transform) ? child.m_Transform : child.Own(ft));
					}
				}
			}
		}

		internal static Transform PlaceholderChild(GameObject parent, string name) {
			bool asset = s_CreatingAsset;
			s_CreatingAsset = parent.m_IsAsset;
			GameObject child = new GameObject(name);
			s_CreatingAsset = asset;
			child.m_Placeholder = true;
			child.layer = parent.layer;
			child.m_Transform.SetParent(parent.m_Transform, false);
			return child.m_Transform;
		}

		static Component Above(Component owner, Type type) {
			for (Transform t = owner.m_GameObject.m_Transform.m_Parent; (object)t != null; t = t.m_Parent) {
				Component c = t.gameObject.Own(type);
				if (c != null) return c;
			}
			return null;
		}

		static GameObject Placeholder(Component owner, string name, Type type, int depth, List<Type> path) {
			bool asset = s_CreatingAsset;
			s_CreatingAsset = owner.m_GameObject.m_IsAsset;
			GameObject child = new GameObject(name);
			s_CreatingAsset = asset;
			child.m_ActiveSelf = false;
			child.m_Placeholder = true;
			child.layer = owner.m_GameObject.layer;
			child.m_Transform.SetParent(owner.m_GameObject.m_Transform, false);
			if (type != null && type != typeof(Transform)) {
				Component c = AddComponent(child, type, false);
				path.Add(type);
				Wire(c, depth + 1, path);
				path.RemoveAt(path.Count - 1);
				if (Engine.LayOut != null) Engine.LayOut(c);
			}
			child.SetActive(true);
			return child;
		}
	}
}
