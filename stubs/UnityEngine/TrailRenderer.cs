// Stand-in of Unity's TrailRenderer: settings kept; nothing is drawn.
namespace UnityEngine {
	public sealed class TrailRenderer : Renderer {
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
	}
}
