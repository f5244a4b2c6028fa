// Stand-in of Unity's QualitySettings: kept as state.
namespace UnityEngine {
	public static class QualitySettings {
		public static int vSyncCount { get; set; } = 1;
	}
}
