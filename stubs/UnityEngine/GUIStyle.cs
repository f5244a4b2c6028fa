// Stand-in of Unity's GUIStyle: kept as state.
namespace UnityEngine {
	public sealed class GUIStyle {
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; fontStyle = other.fontStyle; } }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public Font font { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public static implicit operator GUIStyle(string str) { return new GUIStyle(); }
	}
}
