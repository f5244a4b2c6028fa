// Stand-in of Unity's Screen: a fixed size the host may change.
namespace UnityEngine {
	public static class Screen {
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static float dpi { get; set; } = 320f;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool showCursor { get; set; } = true;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
	}
}
