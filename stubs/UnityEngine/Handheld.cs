// Stand-in of Unity's Handheld: the device does nothing.
namespace UnityEngine {
	public static class Handheld {
		public static void Vibrate() { }
	}
}
