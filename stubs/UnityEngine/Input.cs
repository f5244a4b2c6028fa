// Stand-in of Unity's Input: mouse position, keys and touches; Down/Up last one frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		static readonly HashSet<string> s_DownNames = new HashSet<string>();
		static readonly HashSet<string> s_UpNames = new HashSet<string>();
		static readonly bool[] s_MouseDown = new bool[3];
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		/// <summary>
		/// Unknown names give false; Unity throws for them.
		/// </summary>
		public static bool GetKeyDown(string name) { return s_DownNames.Contains(name); }
		public static bool GetKeyUp(string name) { return s_UpNames.Contains(name); }
		/// <summary>
		/// Only buttons 0 to 2; Unity also reports buttons 3 to 6.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_MouseDown[button]; }

		internal static void EndFrame() {
			s_Down.Clear();
			s_Up.Clear();
			s_DownNames.Clear();
			s_UpNames.Clear();
			for (int i = 0; i < 3; i++) s_MouseDown[i] = false;
		}
		internal static void Reset() {
			EndFrame();
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
