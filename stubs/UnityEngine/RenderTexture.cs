// Stand-in of Unity's RenderTexture: a sized texture; nothing is rendered.
namespace UnityEngine {
	public sealed class RenderTexture : Texture {
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public bool Create() { return true; }
		public void Release() { }
	}
}
