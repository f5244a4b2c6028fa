// Stand-in of Unity's Caching: an in-memory record of the bundle versions fetched.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Caching {
		static readonly HashSet<string> s_Cached = new HashSet<string>();

		public static bool enabled { get; set; } = true;

		public static bool IsVersionCached(string url, int version) { return s_Cached.Contains(url + "#" + version); }
		internal static void MarkCached(string url, int version) { s_Cached.Add(url + "#" + version); }
		public static bool CleanCache() { s_Cached.Clear(); return true; }
	}
}
