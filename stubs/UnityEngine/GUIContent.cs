// Stand-in of Unity's GUIContent: text and image.
namespace UnityEngine {
	public class GUIContent {
		public string text { get; set; } = "";
		public Texture image { get; set; }
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		/// <summary>
		/// Tooltip dropped; Unity keeps it in GUIContent.tooltip.
		/// </summary>
		public GUIContent(string text, string tooltip) { this.text = text; }
		public static GUIContent none { get { return new GUIContent(""); } }
	}
}
