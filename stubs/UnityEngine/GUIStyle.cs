// Stand-in of Unity's GUIStyle: kept as state.
namespace UnityEngine {
	public sealed class GUIStyle {
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; } }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		/// <summary>
		/// Name ignored; Unity looks it up in GUI.skin.
		/// </summary>
		public static implicit operator GUIStyle(string str) { return new GUIStyle(); }
	}
}
