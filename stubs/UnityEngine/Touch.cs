// Stand-in of Unity's Touch: one finger's state, as the host sets it through Input.
namespace UnityEngine {
	public struct Touch {
		public Vector2 position { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}
}
