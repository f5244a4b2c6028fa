// Stand-in of Unity's TextureWrapMode.
namespace UnityEngine {
	public enum TextureWrapMode {
		Repeat = 0,
		Clamp = 1
	}
}
