// Stand-in of Unity's Font: a named asset; nothing is drawn.
namespace UnityEngine {
	public sealed class Font : Object {
		public Material material { get; set; }
		public Font() { }
		public Font(string name) { this.name = name; }
		// No glyph tables here: every character is taken as present.
		public bool HasCharacter(char c) { return true; }
	}
}
