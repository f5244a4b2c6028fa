// Stand-in of Unity's SystemInfo: plain device facts of this machine.
using System;

namespace UnityEngine {
	public static class SystemInfo {
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName.GetHashCode().ToString("x8"); } }
	}
}
