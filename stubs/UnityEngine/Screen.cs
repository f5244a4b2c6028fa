// Stand-in of Unity's Screen: a fixed size the host may change.
namespace UnityEngine {
	public static class Screen {
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}
}
