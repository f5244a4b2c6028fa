// Stand-in of Unity's SystemInfo: plain device facts of this machine.
using System;

namespace UnityEngine {
	public static class SystemInfo {
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName.GetHashCode().ToString("x8"); } }
		public static string deviceModel { get { return "Stand-in"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static int systemMemorySize { get { return 2048; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return "Stand-in"; } }
		public static string graphicsDeviceName { get { return "Stand-in"; } }
		public static bool supportsVibration { get { return true; } }
	}
}
