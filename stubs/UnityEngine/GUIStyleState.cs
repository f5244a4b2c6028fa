// Stand-in of Unity's GUIStyleState: kept as state.
namespace UnityEngine {
	public sealed class GUIStyleState {
		public Texture2D background { get; set; }
	}
}
