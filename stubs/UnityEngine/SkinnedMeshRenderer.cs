// Stand-in of Unity's SkinnedMeshRenderer: a Renderer with its mesh kept; nothing is drawn.
namespace UnityEngine {
	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Bounds localBounds { get; set; }
		public bool updateWhenOffscreen { get; set; }
	}
}
