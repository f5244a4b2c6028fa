// Stand-in of LeanTween: starts tweens of GameObjects and values; its hidden runner object advances them each frame and calls their callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour {
	static LeanTween s_Runner;
	static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
	static int s_NextId;

	static LeanTween Runner() {
		if (s_Runner == null) {
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			s_Runner = go.AddComponent<LeanTween>();
		}
		return s_Runner;
	}

	static LTDescr Add(GameObject gameObject, string kind, Vector3 from, Vector3 to, float time) {
		Runner();
		LTDescr d = new LTDescr();
		d.id = ++s_NextId;
		d.trans = gameObject;
		d.kind = kind;
		d.from = from;
		d.to = to;
		d.time = time;
		// Unlike LeanTween, which keeps a fixed-size pool of tweens and logs an error when the
		// pool runs out, this stub adds every tween to a list that has no size limit.
		s_Tweens.Add(d);
		return d;
	}

	void Update() {
		foreach (LTDescr d in s_Tweens.ToArray()) {
			if (!s_Tweens.Contains(d)) continue;
			if (d.Update(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime)) s_Tweens.Remove(d);
		}
	}

	void OnDestroy() {
		if (s_Runner == this) s_Runner = null;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, "move", Vector3.zero, to, time); }
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, "moveLocal", Vector3.zero, to, time); }

	// The optional table may hold "onComplete" (a method name or an Action), "onCompleteTarget", "delay" and "ease".
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional) {
		LTDescr d = moveLocal(gameObject, to, time);
		d.optional = optional;
		if (optional.Contains("delay")) d.delay = Convert.ToSingle(optional["delay"]);
		if (optional.Contains("ease")) d.tweenType = (LeanTweenType)optional["ease"];
		return d;
	}

	// Along a path of points; nothing is drawn, so the object goes to the path's end.
	public static LTDescr moveLocal(GameObject gameObject, Vector3[] path, float time, Hashtable optional) { return moveLocal(gameObject, path[path.Length - 1], time, optional); }

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Add(gameObject, "moveLocalX", Vector3.zero, new Vector3(to, 0f, 0f), time); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Add(gameObject, "moveLocalY", Vector3.zero, new Vector3(to, 0f, 0f), time); }
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, "scale", Vector3.zero, to, time); }

	// Turns the object by add degrees about the axis.
	public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) { return Add(gameObject, "rotateAround", axis, new Vector3(add, 0f, 0f), time); }

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) {
		LTDescr d = Add(gameObject, "value", new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), time);
		d.onUpdateFloat = callOnUpdate;
		return d;
	}

	public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time) {
		LTDescr d = Add(gameObject, "value", from, to, time);
		d.onUpdateVector3 = callOnUpdate;
		return d;
	}

	// Sends the value to the object's method of that name each frame.
	public static LTDescr value(GameObject gameObject, string callOnUpdate, float from, float to, float time) {
		LTDescr d = Add(gameObject, "value", new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), time);
		d.onUpdateMessage = callOnUpdate;
		return d;
	}

	public static LTDescr delayedCall(float delayTime, Action callback) {
		LTDescr d = Add(Runner().gameObject, "value", Vector3.zero, Vector3.zero, 0f);
		d.delay = delayTime;
		d.onComplete = callback;
		return d;
	}

	public static void cancel(GameObject gameObject) { s_Tweens.RemoveAll(d => d.trans == gameObject); }

	public static void cancel(GameObject gameObject, int uniqueId) { s_Tweens.RemoveAll(d => d.trans == gameObject && d.id == uniqueId); }
}
