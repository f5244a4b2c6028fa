// Stand-in of Unity's SkinnedMeshRenderer: a Renderer with its bones kept; nothing is drawn.
namespace UnityEngine {
	public class SkinnedMeshRenderer : Renderer {
		public Transform[] bones { get; set; } = new Transform[0];
		public Bounds localBounds { get; set; }
	}
}
