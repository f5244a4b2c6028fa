// Stand-in of Unity's Texture: size and settings kept; nothing is drawn.
namespace UnityEngine {
	public class Texture : Object {
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		public TextureWrapMode wrapMode { get; set; }
	}
}
