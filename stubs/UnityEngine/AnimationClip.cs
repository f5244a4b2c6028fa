// Stand-in of Unity's AnimationClip: a named clip with a length and wrap mode.
namespace UnityEngine {
	public sealed class AnimationClip : Object {
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}
}
