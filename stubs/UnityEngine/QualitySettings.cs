// Stand-in of Unity's QualitySettings: kept as state.
namespace UnityEngine {
	public static class QualitySettings {
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
		public static int masterTextureLimit { get; set; }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
		static int s_Level;
	}
}
