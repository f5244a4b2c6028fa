// Stand-in of Unity's immediate-mode GUI: nothing is drawn; a Button reports pressed once when the host's
// Engine.PressGui named its text; text fields give back their text, or the text typed for them ("LABEL=TEXT"
// pressed, LABEL the nearest label drawn right of the field on its line); windows run their function.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		public delegate void WindowFunction(int id);

		static HashSet<string> s_Presses = new HashSet<string>();
		static List<KeyValuePair<Rect, string>> s_Labels = new List<KeyValuePair<Rect, string>>();
		static List<KeyValuePair<Rect, string>> s_LastLabels = new List<KeyValuePair<Rect, string>>();

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static string tooltip { get; set; } = "";

		internal static void BeginPass(HashSet<string> presses) {
			s_Presses = presses;
			s_LastLabels = s_Labels;
			s_Labels = new List<KeyValuePair<Rect, string>>();
			Event.s_Current = new Event { type = EventType.Repaint };
		}
		internal static void BeginBehaviour() {
			color = Color.white;
			backgroundColor = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
		}
		internal static void EndPass() { Event.s_Current = new Event { type = EventType.Layout }; }
		internal static void Reset() {
			s_Presses = new HashSet<string>();
			BeginBehaviour();
		}

		internal static bool Pressed(string text) {
			if (text == null) return false;
			if (!enabled || !s_Presses.Contains(text)) return false;
			s_Presses.Remove(text);
			return true;
		}

		// The text typed for the field at position, from the labels of the last pass.
		static string Typed(Rect position, string text) {
			string label = null;
			float x = float.MaxValue;
			foreach (KeyValuePair<Rect, string> l in s_LastLabels)
				if (l.Key.y == position.y && l.Key.x >= position.x + position.width && l.Key.x < x) { x = l.Key.x; label = l.Value; }
			foreach (string p in s_Presses) {
				if (label != null && p.StartsWith(label + "=")) { s_Presses.Remove(p); return p.Substring(label.Length + 1); }
			}
			return text;
		}

		public static void Label(Rect position, string text) { s_Labels.Add(new KeyValuePair<Rect, string>(position, text)); }
		/// <summary>
		/// Unlike the two-argument overload, this one records no label, so a text field cannot be
		/// typed through it; Unity draws all these overloads alike.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, GUIContent content) { }
		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
		public static bool Button(Rect position, GUIContent content) { return Pressed(content == null ? null : content.text); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Pressed(content == null ? null : content.text); }
		public static bool Button(Rect position, Texture image) { return Pressed(image == null ? null : image.name); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Pressed(image == null ? null : image.name); }
		public static string TextField(Rect position, string text) { return Typed(position, text); }
		/// <summary>
		/// maxLength is ignored here; Unity cuts the typed text to that length.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) { return Typed(position, text); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Typed(position, text); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Typed(position, text); }
		public static bool Toggle(Rect position, bool value, string text) { return Pressed(text) ? !value : value; }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Pressed(text) ? !value : value; }
		public static bool Toggle(Rect position, bool value, GUIContent content) { return Pressed(content == null ? null : content.text) ? !value : value; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			if (func != null) func(id);
			// Returns clientRect unchanged, so DragWindow never moves the window, unlike Unity,
			// which returns the dragged position.
			return clientRect;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Window(id, clientRect, func, text); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) { return Window(id, clientRect, func, content == null ? null : content.text); }
		public static void DragWindow() { }
		public static void DragWindow(Rect position) { }
		/// <summary>
		/// Does nothing here; Unity gives keyboard focus to the control of that name.
		/// </summary>
		public static void FocusControl(string name) { }
	}
}
