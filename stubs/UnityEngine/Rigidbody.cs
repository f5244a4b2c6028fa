// Stand-in of Unity's Rigidbody: state only; no physics runs.
namespace UnityEngine {
	public sealed class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void Sleep() { }
		public void WakeUp() { }
	}
}
