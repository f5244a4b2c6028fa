// Stand-in of Unity's Sprite: a texture area; nothing is drawn.
namespace UnityEngine {
	/// <summary>
	/// This stub ignores pivot and pixelsPerUnit, and bounds always use 100 pixels per unit,
	/// Unity's default.
	/// </summary>
	public sealed class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f)); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}
}
