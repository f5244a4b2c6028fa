// Stand-in of Unity's PlayMode.
namespace UnityEngine {
	public enum PlayMode {
		StopSameLayer = 0,
		StopAll = 4
	}
}
