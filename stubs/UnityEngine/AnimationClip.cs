// Stand-in of Unity's AnimationClip: a named clip with a length and wrap mode.
namespace UnityEngine {
	public sealed class AnimationClip : Object {
		public float length { get; set; }
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
	}
}
