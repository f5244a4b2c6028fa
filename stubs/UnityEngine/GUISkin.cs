// Stand-in of Unity's GUISkin: styles kept as state.
namespace UnityEngine {
	public sealed class GUISkin : ScriptableObject {
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle window = new GUIStyle();
		public Font font;
	}
}
