// Stand-in of Unity's MeshFilter: a plain component.
namespace UnityEngine {
	public sealed class MeshFilter : Component {
	}
}
