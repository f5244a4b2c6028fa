// Stand-in of Unity's Event: the current GUI event of an OnGUI pass (Repaint while the Engine runs OnGUI).
namespace UnityEngine {
	public sealed class Event {
		internal static Event s_Current = new Event();

		public static Event current { get { return s_Current; } set { s_Current = value ?? new Event(); } }
		public EventType type { get; set; } = EventType.Layout;
		public Vector2 mousePosition { get; set; }
		public char character { get; set; }
		public int button { get; set; }
		public bool control { get; set; }
		public void Use() { type = EventType.Used; }
	}
}
