// Stand-in of Unity's Application: scene requests go to the Engine frame loop; paths and platform are plain settings.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		internal static string s_LoadedLevelName = "";
		internal static int s_LoadedLevel = -1;

		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback s_LogCallback;
		public static event LogCallback logMessageReceived;
		public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }
		public static void RegisterLogCallbackThreaded(LogCallback handler) { s_LogCallback = handler; }
		internal static void RaiseLog(string condition, string stack, LogType type) {
			if (s_LogCallback != null) s_LogCallback(condition, stack, type);
			if (logMessageReceived != null) logMessageReceived(condition, stack, type);
		}

		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static int levelCount { get { return 0; } }
		public static bool isLoadingLevel { get { return false; } }

		public static void LoadLevel(string name) { Engine.RequestScene(name, false); }
		public static void LoadLevel(int index) { Engine.RequestScene(Engine.SceneName(index) ?? index.ToString(), false); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestScene(levelName, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestScene(Engine.SceneName(index) ?? index.ToString(), false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestScene(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Engine.RequestScene(levelName, true); }

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "4.6.0f3"; } }
		public static string bundleIdentifier { get; set; } = "com.p3.game";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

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
		public static void ExternalCall(string functionName, params object[] args) { }
	}
}
