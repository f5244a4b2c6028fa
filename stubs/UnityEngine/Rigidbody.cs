// Stand-in of Unity's Rigidbody: state only; no physics runs.
namespace UnityEngine {
	public sealed class Rigidbody : Component {
		public bool useGravity { get; set; } = true;
		public void Sleep() { }
	}
}
