// Stand-in of Unity's Debug: log lines go to standard output; drawing calls do nothing.
using System;

namespace UnityEngine {
	/// <summary>
	/// The context argument is ignored here, and lines, tagged by level, go to standard output
	/// instead of the Unity log.
	/// </summary>
	public static class Debug {
		static readonly object s_Lock = new object();

		static void Write(LogType type, string text, string stack) {
			string line = type == LogType.Log ? text : (type == LogType.Warning ? "[Warning] " : type == LogType.Exception ? "[Exception] " : "[Error] ") + text;
			if (type == LogType.Exception && !string.IsNullOrEmpty(stack)) line += Environment.NewLine + stack;
			lock (s_Lock) Console.WriteLine(line);
		}

		public static void Log(object message) { Write(LogType.Log, Text(message), null); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void Break() { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
