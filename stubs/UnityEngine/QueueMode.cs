// Stand-in of Unity's QueueMode.
namespace UnityEngine {
	public enum QueueMode {
		CompleteOthers = 0,
		PlayNow = 2
	}
}
