// Stand-in of Unity's Collision: what a physics contact would report (never raised here).
namespace UnityEngine {
	public class Collision {
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return (object)collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
	}
}
