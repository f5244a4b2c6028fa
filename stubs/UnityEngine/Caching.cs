// Stand-in of Unity's Caching: an in-memory record of the bundle versions fetched.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Caching {
		static readonly HashSet<string> s_Cached = new HashSet<string>();

		public static bool enabled { get; set; } = true;
		public static bool ready { get { return true; } }
		public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
		public static long spaceOccupied { get { return 0L; } }
		public static long spaceFree { get { return maximumAvailableDiskSpace; } }
		public static int expirationDelay { get; set; } = 150 * 24 * 3600;

		public static bool IsVersionCached(string url, int version) { return s_Cached.Contains(url + "#" + version); }
		internal static void MarkCached(string url, int version) { s_Cached.Add(url + "#" + version); }
		public static bool CleanCache() { s_Cached.Clear(); return true; }
		public static bool Authorize(string name, string domain, long size, string signature) { return true; }
	}
}
