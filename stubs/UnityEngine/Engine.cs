// Engine stand-in's frame loop: what Unity's player does each frame, scene loads, and scene wiring placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// Each Frame runs Unity's player order with a fixed step: deltaTime is always FrameTime times
	/// timeScale, and FixedUpdate runs exactly once per frame, where Unity runs it zero or more
	/// times to keep pace with its fixed timestep. Start is called at the top of the frame,
	/// repeating up to eight passes for behaviours made by other Starts, and requested scene loads
	/// wait until after the frame's destroys.
	/// </summary>
	public static class Engine {
		public static float FrameTime = 1f / 30f;
		public static Func<string, bool> SceneLoader;
		public static event Action<string> SceneLoaded;
		/// <summary>Sets the layout values (art) of a script a placeholder gets, once it is wired; the host names them.</summary>
		public static Action<Component> LayOut;
		/// <summary>Gives a prefab loaded by path the scripts that its art holds and no code asks for; the host names them.</summary>
		public static Action<string, GameObject> Dress;

		static string s_PendingScene;
		static AsyncOperation s_PendingOp;
		static readonly HashSet<string> s_GuiPresses = new HashSet<string>();
		static string s_PersistentDataPath;
		static string s_ResourcesPath;

		public static string PersistentDataPath {
			get {
				if (s_PersistentDataPath == null) {
					string env = Environment.GetEnvironmentVariable("P3_PERSISTENT_PATH");
					s_PersistentDataPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(Path.GetTempPath(), "p3game-persistent");
				}
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; }
		}

		public static string ResourcesPath {
			get { return s_ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
			set { s_ResourcesPath = value; }
		}

		public static IEnumerable<GameObject> AllObjects { get { return Lifecycle.LiveObjects(); } }

		// Application.LoadLevel and kin: carried out at the end of the current frame.
		internal static AsyncOperation RequestScene(string name, bool additive) {
			AsyncOperation op = new AsyncOperation();
			if (additive) {
				s_PendingAdditive.Add(name);
				s_PendingAdditiveOps.Add(op);
			} else {
				s_PendingScene = name;
				s_PendingOp = op;
			}
			return op;
		}
		static readonly List<string> s_PendingAdditive = new List<string>();
		static readonly List<AsyncOperation> s_PendingAdditiveOps = new List<AsyncOperation>();

		public static void LoadScene(string name) {
			s_PendingScene = null;
			foreach (GameObject go in Lifecycle.LiveObjects())
				if ((object)go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad && !go.m_Destroyed) Lifecycle.DestroyNow(go);
			Lifecycle.s_Destroys.RemoveAll(p => p.m_Target.m_Destroyed);
			Lifecycle.Compact();
			Application.s_LoadedLevelName = name;
			Application.s_LoadedLevel = SceneIndex(name);
			LoadInto(name);
			AsyncOperation op = s_PendingOp;
			s_PendingOp = null;
			if (op != null) op.m_IsDone = true;
		}

		static void LoadInto(string name) {
			bool ok = false;
			if (SceneLoader != null) {
				try { ok = SceneLoader(name); } catch (Exception e) { Debug.LogException(e); }
			}
			if (!ok) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			foreach (MonoBehaviour mb in Lifecycle.s_Behaviours.ToArray())
				if (mb.m_Live && !mb.m_Destroyed) Lifecycle.CallWith(mb, "OnLevelWasLoaded", Application.s_LoadedLevel);
			if (SceneLoaded != null) SceneLoaded(name);
		}

		static readonly List<string> s_SceneNames = new List<string>();
		static int SceneIndex(string name) {
			int i = s_SceneNames.IndexOf(name);
			if (i < 0) { s_SceneNames.Add(name); i = s_SceneNames.Count - 1; }
			return i;
		}
		internal static string SceneName(int index) { return index >= 0 && index < s_SceneNames.Count ? s_SceneNames[index] : null; }

		public static void Frame() {
			Time.s_DeltaTime = FrameTime * Time.s_TimeScale;
			RunStarts();
			RunPhase("FixedUpdate");
			RunPhase("Update");
			Lifecycle.ResumeCoroutines(false);
			Lifecycle.RunInvokes();
			RunPhase("LateUpdate");
			RunOnGUI();
			Lifecycle.ResumeCoroutines(true);
			Lifecycle.RunDestroys();
			if (s_PendingScene != null) LoadScene(s_PendingScene);
			while (s_PendingAdditive.Count > 0) {
				string name = s_PendingAdditive[0];
				AsyncOperation op = s_PendingAdditiveOps[0];
				s_PendingAdditive.RemoveAt(0);
				s_PendingAdditiveOps.RemoveAt(0);
				LoadInto(name);
				op.m_IsDone = true;
			}
			Input.EndFrame();
			Time.s_Time += Time.s_DeltaTime;
			Time.s_FrameCount++;
			Time.s_RealTime += FrameTime;
		}

		static void RunStarts() {
			for (int pass = 0; pass < 8; pass++) {
				List<MonoBehaviour> due = new List<MonoBehaviour>();
				foreach (MonoBehaviour mb in Lifecycle.s_Behaviours) if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed) due.Add(mb);
				if (due.Count == 0) return;
				foreach (MonoBehaviour mb in due) {
					if (!mb.m_Live || mb.m_Started || mb.m_Destroyed) continue;
					mb.m_Started = true;
					Lifecycle.Call(mb, "Start");
				}
			}
		}

		static void RunPhase(string method) {
			foreach (MonoBehaviour mb in Lifecycle.s_Behaviours.ToArray())
				if (mb.m_Live && mb.m_Started && !mb.m_Destroyed) Lifecycle.Call(mb, method);
		}

		static void RunOnGUI() {
			bool any = false;
			GUI.BeginPass(s_GuiPresses);
			foreach (MonoBehaviour mb in Lifecycle.s_Behaviours.ToArray()) {
				if (!mb.m_Live || !mb.m_Started || mb.m_Destroyed || !Lifecycle.HasMethod(mb, "OnGUI")) continue;
				any = true;
				GUI.BeginBehaviour();
				Lifecycle.Call(mb, "OnGUI");
			}
			GUI.EndPass();
			if (any) s_GuiPresses.Clear();
		}

		public static void RunFor(float seconds) {
			int frames = (int)Math.Ceiling(seconds / FrameTime - 0.0001f);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static bool RunUntil(Func<bool> cond, float maxSeconds) {
			float elapsed = 0f;
			while (!cond()) {
				if (elapsed >= maxSeconds) return false;
				Frame();
				elapsed += FrameTime;
			}
			return true;
		}

		public static void PressGui(string label) { s_GuiPresses.Add(label); }

		public static void Reset() {
			// Twice: an object made while the others are destroyed (a manager an OnDisable asks for) goes too.
			for (int pass = 0; pass < 2; pass++)
				foreach (GameObject go in Lifecycle.LiveObjects())
					if ((object)go.m_Transform.m_Parent == null && !go.m_Destroyed) Lifecycle.DestroyNow(go);
			Lifecycle.s_Objects.Clear();
			Lifecycle.s_Behaviours.Clear();
			Lifecycle.s_Coroutines.Clear();
			Lifecycle.s_Invokes.Clear();
			Lifecycle.s_Destroys.Clear();
			Lifecycle.s_CreatingAsset = false;
			s_PendingScene = null;
			s_PendingOp = null;
			s_PendingAdditive.Clear();
			s_PendingAdditiveOps.Clear();
			s_GuiPresses.Clear();
			s_SceneNames.Clear();
			Time.Reset();
			Application.s_LoadedLevelName = "";
			Application.s_LoadedLevel = -1;
			GUI.Reset();
			Resources.Clear();
			Input.Reset();
		}

		public static T Wire<T>(T component) where T : Component {
			Wire((Component)component);
			return component;
		}

		public static void Wire(Component c) {
			if ((object)c == null) return;
			Lifecycle.Wire(c, 0, new List<Type> { c.GetType() });
		}
	}
}
