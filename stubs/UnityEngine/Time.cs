// Stand-in of Unity's Time: advanced by the Engine frame loop by a fixed frame time.
namespace UnityEngine {
	public static class Time {
		internal static float s_Time;
		internal static float s_DeltaTime = 1f / 30f;
		internal static float s_TimeScale = 1f;
		internal static float s_RealTime;
		internal static int s_FrameCount;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return s_RealTime; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }

		internal static void Reset() {
			s_Time = 0f;
			s_DeltaTime = Engine.FrameTime;
			s_TimeScale = 1f;
			s_RealTime = 0f;
			s_FrameCount = 0;
		}
	}
}
