// Stand-in of Unity's GUILayout: nothing is laid out or drawn; a Button reports pressed once when the host's
// Engine.PressGui named its text, as GUI.Button does.
namespace UnityEngine {
	public static class GUILayout {
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Drawn(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Drawn(text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Drawn(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Pressed(text) ? !value : value; }
		public static string TextField(string text, params GUILayoutOption[] options) { GUI.Drawn(text); return text; }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { GUI.Drawn(text); return text; }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
	}
}
