// Stand-in of Unity's Input: mouse, keys and touches as the host sets them (Press*/SetTouches); Down/Up last one frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		static readonly HashSet<string> s_DownNames = new HashSet<string>();
		static readonly HashSet<string> s_UpNames = new HashSet<string>();
		static readonly bool[] s_Mouse = new bool[3];
		static readonly bool[] s_MouseDown = new bool[3];
		static readonly bool[] s_MouseUp = new bool[3];
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool anyKey { get { return s_Held.Count > 0 || s_Mouse[0] || s_Mouse[1] || s_Mouse[2]; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0 || s_DownNames.Count > 0 || s_MouseDown[0] || s_MouseDown[1] || s_MouseDown[2]; } }
		public static string inputString { get; set; } = "";

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetKey(string name) { return false; }
		public static bool GetKeyDown(string name) { return s_DownNames.Contains(name); }
		public static bool GetKeyUp(string name) { return s_UpNames.Contains(name); }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return s_DownNames.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return s_UpNames.Contains(buttonName); }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_MouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_MouseUp[button]; }

		// Host side: the player's hands.
		public static void PressKey(KeyCode key) { s_Held.Add(key); s_Down.Add(key); }
		public static void ReleaseKey(KeyCode key) { s_Held.Remove(key); s_Up.Add(key); }
		public static void TypeKey(string name) { s_DownNames.Add(name); s_UpNames.Add(name); }
		public static void SetMouseButton(int button, bool down) {
			if (s_Mouse[button] == down) return;
			s_Mouse[button] = down;
			if (down) s_MouseDown[button] = true; else s_MouseUp[button] = true;
		}
		public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

		internal static void EndFrame() {
			s_Down.Clear();
			s_Up.Clear();
			s_DownNames.Clear();
			s_UpNames.Clear();
			for (int i = 0; i < 3; i++) { s_MouseDown[i] = false; s_MouseUp[i] = false; }
		}
		internal static void Reset() {
			EndFrame();
			s_Held.Clear();
			for (int i = 0; i < 3; i++) s_Mouse[i] = false;
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			inputString = "";
		}
	}
}
