// Stand-in of NGUI's UICamera: the current touch and the press/drag/click messages it delivers, driven by the host's commands instead of a screen.
using UnityEngine;

public class UICamera : MonoBehaviour {
	/// <summary>A touch (or the mouse) as NGUI tracks it.</summary>
	public class MouseOrTouch {
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
	}

	/// <summary>The touch whose event is being delivered.</summary>
	public static MouseOrTouch currentTouch = null;
	public static Vector2 lastTouchPosition = Vector2.zero;

	/// <summary>Sends the message to the object, as NGUI does for each event.</summary>
	public static void Notify(GameObject go, string funcName, object obj) {
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	static MouseOrTouch Touch(GameObject go, Vector2 pos) {
		MouseOrTouch touch = new MouseOrTouch();
		touch.pos = pos;
		touch.lastPos = pos;
		touch.current = go;
		touch.pressed = go;
		return touch;
	}

	/// <summary>A tap on the object: OnPress(true), OnPress(false), then OnClick.</summary>
	public static void Click(GameObject go) {
		if (go == null) return;
		currentTouch = Touch(go, lastTouchPosition);
		try {
			Notify(go, "OnPress", true);
			Notify(go, "OnPress", false);
			Notify(go, "OnClick", null);
		} finally {
			currentTouch = null;
		}
	}

	/// <summary>A press on the object moved by delta (in steps) and released: OnPress(true), OnDrag per step, OnPress(false).</summary>
	public static void Drag(GameObject go, Vector2 delta, int steps) {
		if (go == null) return;
		if (steps < 1) steps = 1;
		currentTouch = Touch(go, lastTouchPosition);
		try {
			Notify(go, "OnPress", true);
			Vector2 step = delta / steps;
			for (int i = 0; i < steps; ++i) {
				currentTouch.lastPos = currentTouch.pos;
				currentTouch.pos += step;
				currentTouch.delta = step;
				currentTouch.totalDelta += step;
				lastTouchPosition = currentTouch.pos;
				Notify(go, "OnDrag", step);
			}
			Notify(go, "OnPress", false);
		} finally {
			currentTouch = null;
		}
	}
}
