// Stand-in of Unity's BoxCollider: center and size kept; no physics runs.
namespace UnityEngine {
	public sealed class BoxCollider : Collider {
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
}
