// Stand-in of Unity's Debug: log lines go to standard output; drawing calls do nothing.
using System;

namespace UnityEngine {
	public static class Debug {
		static readonly object s_Lock = new object();

		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, string text, string stack) {
			string line = type == LogType.Log ? text : (type == LogType.Warning ? "[Warning] " : type == LogType.Exception ? "[Exception] " : "[Error] ") + text;
			if (type == LogType.Exception && !string.IsNullOrEmpty(stack)) line += Environment.NewLine + stack;
			lock (s_Lock) Console.WriteLine(line);
			Application.RaiseLog(text, stack ?? "", type);
		}

		public static void Log(object message) { Write(LogType.Log, Text(message), null); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
