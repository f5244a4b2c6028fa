// Stand-in of Unity's Handheld: the device does nothing.
namespace UnityEngine {
	public static class Handheld {
		public static void Vibrate() { }
		public static void PlayFullScreenMovie(string path) { }
		public static void SetActivityIndicatorStyle(int style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
		public static bool use32BitDisplayBuffer { get; set; }
	}
}
