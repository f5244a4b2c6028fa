// Stand-in of iTween: tweens a GameObject's position, scale or a value over frames with its ease type, and sends onstart, onupdate and oncomplete by name to their targets.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only these ease types exist in this stub; iTween's own list is longer (easeInCubic and
	/// easeInElastic among others), so any other name passed as a string makes Enum.Parse throw
	/// here.
	/// </summary>
	public enum EaseType {
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeOutExpo,
		easeInOutExpo,
		linear,
		spring,
		easeOutBounce,
		easeInBack,
		easeOutBack
	}

	public string type;
	public string method;
	Hashtable args;
	float runTime;
	float delay;
	float elapsed;
	bool started;
	bool ignoreTimeScale;
	bool isLocal;
	EaseType easeType;
	Vector3[] points;
	object from;
	object to;

	// Keys are lower case, and ints and doubles become floats, as iTween reads them.
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			object v = args[i + 1];
			if (v is int) v = (float)(int)v;
			else if (v is double) v = (float)(double)v;
			hash[((string)args[i]).ToLower()] = v;
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }

	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "punch", "scale"); }

	public static void Stop(GameObject target) {
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	// Stops the tweens whose type and method begin with the given name, e.g. "scale" or "punchscale".
	public static void Stop(GameObject target, string type) {
		foreach (iTween t in target.GetComponents<iTween>()) {
			string name = t.type + t.method;
			if (name.Length >= type.Length && name.Substring(0, type.Length).ToLower() == type.ToLower()) t.Dispose();
		}
	}

	/// <summary>
	/// Looping is ignored here: a looptype of loop or pingPong, which makes iTween repeat the
	/// tween, still runs once and then ends.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, string type, string method) {
		// A new move or scale replaces one of the same kind running on the object.
		if (type != "value") {
			foreach (iTween t in target.GetComponents<iTween>()) {
				if (t.type == type && t.method == method) t.Dispose();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.method = method;
		tween.args = args;
		tween.runTime = args.Contains("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.easeType = EaseType.easeOutExpo;
		if (args.Contains("easetype")) {
			object e = args["easetype"];
			tween.easeType = e is string ? (EaseType)System.Enum.Parse(typeof(EaseType), (string)e, true) : (EaseType)e;
		}
	}

	void Update() {
		if (args == null) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started) {
			delay -= dt;
			if (delay > 0f) return;
			started = true;
			Begin();
			Callback("onstart", null);
			if (args == null) return;
			dt = 0f;
		}
		elapsed += dt;
		float percent = runTime > 0f ? Mathf.Clamp01(elapsed / runTime) : 1f;
		Apply(percent);
		if (args == null) return;
		if (percent >= 1f) {
			Hashtable done = args;
			Dispose();
			args = done;
			Callback("oncomplete", null);
			args = null;
		}
	}

	// The start and end values, taken when the tween starts after its delay.
	void Begin() {
		Transform t = transform;
		if (type == "move") {
			Vector3 start = isLocal ? t.localPosition : t.position;
			if (args.Contains("path")) {
				Vector3[] path = (Vector3[])args["path"];
				points = new Vector3[path.Length + 1];
				points[0] = start;
				path.CopyTo(points, 1);
			} else {
				points = new Vector3[] { start, Target(start, "position") };
			}
			if (args.Contains("speed")) runTime = PathLength() / System.Convert.ToSingle(args["speed"]);
		} else if (type == "scale") {
			points = new Vector3[] { t.localScale, Target(t.localScale, "scale") };
			if (args.Contains("speed")) runTime = PathLength() / System.Convert.ToSingle(args["speed"]);
		} else if (type == "punch") {
			points = new Vector3[] { t.localScale, args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero };
		} else {
			from = args["from"];
			to = args["to"];
		}
	}

	// The end point: the named Vector3 or Transform, or x, y and z over the start.
	Vector3 Target(Vector3 start, string key) {
		if (args.Contains(key)) {
			object v = args[key];
			if (v is Transform) return type == "scale" ? ((Transform)v).localScale : isLocal ? ((Transform)v).localPosition : ((Transform)v).position;
			return (Vector3)v;
		}
		Vector3 end = start;
		if (args.Contains("x")) end.x = System.Convert.ToSingle(args["x"]);
		if (args.Contains("y")) end.y = System.Convert.ToSingle(args["y"]);
		if (args.Contains("z")) end.z = System.Convert.ToSingle(args["z"]);
		return end;
	}

	float PathLength() {
		float length = 0f;
		for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
		return length;
	}

	void Apply(float percent) {
		float e = Ease(easeType, percent);
		Transform t = transform;
		if (type == "move") {
			Vector3 p = PointOnPath(e);
			if (isLocal) t.localPosition = p;
			else t.position = p;
			Callback("onupdate", null);
		} else if (type == "scale") {
			t.localScale = points[0] + (points[1] - points[0]) * e;
			Callback("onupdate", null);
		} else if (type == "punch") {
			// Swings by the amount and settles back on the start scale.
			float swing = percent >= 1f ? 0f : Mathf.Sin(percent * Mathf.PI * 4f) * (1f - percent);
			// The swing is this stub's own damped sine, two full cycles over the run, and the ease
			// type is unused; iTween shapes punches with its own punch function.
			t.localScale = points[0] + points[1] * swing;
			Callback("onupdate", null);
		} else {
			Callback("onupdate", Value(e));
		}
	}

	/// <summary>
	/// Points are joined by straight lines, and each leg gets an equal share of the eased time
	/// whatever its length; iTween moves along a path by a Catmull-Rom spline through the points.
	/// </summary>
	Vector3 PointOnPath(float e) {
		if (points.Length == 1) return points[0];
		float segments = points.Length - 1;
		float s = Mathf.Clamp(e * segments, 0f, segments);
		int i = Mathf.Min((int)s, points.Length - 2);
		return points[i] + (points[i + 1] - points[i]) * (s - i);
	}

	/// <summary>
	/// A Rect from and to, which iTween's ValueTo accepts, is not handled here and fails in
	/// Convert.ToSingle.
	/// </summary>
	object Value(float e) {
		if (from is Color) return Color.Lerp((Color)from, (Color)to, e);
		if (from is Vector3) return Vector3.Lerp((Vector3)from, (Vector3)to, e);
		if (from is Vector2) return Vector2.Lerp((Vector2)from, (Vector2)to, e);
		float a = System.Convert.ToSingle(from);
		float b = System.Convert.ToSingle(to);
		return a + (b - a) * e;
	}

	// Sends the named callback to its target (this object when none is named), with its params or the tweened value.
	void Callback(string key, object value) {
		if (args == null || !args.Contains(key)) return;
		string name = args[key] as string;
		if (name == null) return;
		GameObject target = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (target == null) return;
		object param = value ?? args[key + "params"];
		if (param != null) target.SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose() {
		args = null;
		Destroy(this);
	}

	static float Ease(EaseType ease, float t) {
		switch (ease) {
		case EaseType.linear: return t;
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return -t * (t - 2f);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case EaseType.easeOutQuint: { float u = t - 1f; return u * u * u * u * u + 1f; }
		case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
		case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInOutExpo:
			if (t <= 0f || t >= 1f) return t;
			return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * t + 10f);
		case EaseType.spring:
			return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
		case EaseType.easeOutBounce:
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		case EaseType.easeInBack: { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }
		case EaseType.easeOutBack: { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
		}
		return t;
	}
}
