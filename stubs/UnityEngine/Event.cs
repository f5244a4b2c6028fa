// Stand-in of Unity's Event: the current GUI event of an OnGUI pass (Repaint while the Engine runs OnGUI).
namespace UnityEngine {
	public sealed class Event {
		internal static Event s_Current = new Event();

		public static Event current { get { return s_Current; } set { s_Current = value ?? new Event(); } }
		public EventType type { get; set; } = EventType.Layout;
		public Vector2 mousePosition { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		public int button { get; set; }
		public bool shift { get; set; }
		public bool control { get; set; }
		public bool alt { get; set; }
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag || type == EventType.MouseMove; } }
		public void Use() { type = EventType.Used; }
	}
}
