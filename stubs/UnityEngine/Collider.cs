// Stand-in of Unity's Collider: enabled state and bounds kept; no physics runs.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
