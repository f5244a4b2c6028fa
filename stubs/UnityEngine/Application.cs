// Stand-in of Unity's Application: scene requests go to the Engine frame loop; paths and platform are plain settings.
using System;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity, version is fixed at 1.0, OpenURL only writes a log line, and platform is a
	/// settable value that starts as Android.
	/// </summary>
	public static class Application {
		internal static string s_LoadedLevelName = "";
		internal static int s_LoadedLevel = -1;

		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		public static void LoadLevel(string name) { Engine.RequestScene(name, false); }
		public static void LoadLevel(int index) { Engine.RequestScene(Engine.SceneName(index) ?? index.ToString(), false); }

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get { return "1.0"; } }

		public static string persistentDataPath { get { string p = Engine.PersistentDataPath; Directory.CreateDirectory(p); return p; } }
		public static string temporaryCachePath { get { string p = Path.Combine(Engine.PersistentDataPath, "cache"); Directory.CreateDirectory(p); return p; } }
		public static string dataPath { get { return Path.GetDirectoryName(Engine.ResourcesPath.TrimEnd('/', '\\')); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		// Unity sends OnApplicationQuit to the behaviours; the host decides when the program ends.
		public static void Quit() {
			Debug.Log("Application.Quit");
			foreach (MonoBehaviour mb in Lifecycle.s_Behaviours.ToArray()) if (mb.m_Live && !mb.m_Destroyed) Lifecycle.Call(mb, "OnApplicationQuit");
		}
	}
}
