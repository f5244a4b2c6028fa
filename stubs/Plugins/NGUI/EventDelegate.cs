// Stand-in of NGUI's EventDelegate: a callback or a (target, method name) pair that NGUI lists execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;

	/// <summary>Removed from its list after the first execution.</summary>
	public bool oneShot = false;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public bool isValid {
		get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	void Set(Callback call) {
		if (call == null) { mTarget = null; mMethodName = null; mCachedCallback = null; return; }
		mCachedCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
	}

	void Set(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
		mCachedCallback = null;
	}

	/// <summary>Calls the callback, or the named method (any access) on the target. Returns whether something was called.</summary>
	public bool Execute() {
		if (mCachedCallback != null) {
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo mi = FindMethod(mTarget.GetType(), mMethodName);
		if (mi == null) {
			Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName);
			return false;
		}
		// NGUI's EventDelegate fills a method's arguments from its configurable parameters. This
		// stub has no such parameters, so it passes each parameter's default value, or null where
		// there is none.
		object[] args = null;
		ParameterInfo[] pars = mi.GetParameters();
		if (pars.Length > 0) {
			args = new object[pars.Length];
			for (int i = 0; i < pars.Length; ++i)
				args[i] = pars[i].HasDefaultValue ? pars[i].DefaultValue : null;
		}
		try {
			mi.Invoke(mTarget, args);
		} catch (TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	static MethodInfo FindMethod(Type type, string name) {
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType) {
			MethodInfo best = null;
			foreach (MethodInfo mi in t.GetMethods(flags)) {
				if (mi.Name != name) continue;
				if (best == null || mi.GetParameters().Length < best.GetParameters().Length) best = mi;
			}
			if (best != null) return best;
		}
		return null;
	}

	public override string ToString() {
		if (mTarget != null) return mTarget.GetType() + "/" + mMethodName;
		return mMethodName;
	}

	public override bool Equals(object obj) {
		if (obj == null) return !isValid;
		if (obj is Callback) {
			Callback cb = (Callback)obj;
			if (mCachedCallback != null) return mCachedCallback.Equals(cb);
			return mTarget == (cb.Target as MonoBehaviour) && mMethodName == cb.Method.Name;
		}
		EventDelegate del = obj as EventDelegate;
		if (del != null) {
			if (mCachedCallback != null && del.mCachedCallback != null) return mCachedCallback.Equals(del.mCachedCallback);
			return mTarget == del.mTarget && mMethodName == del.mMethodName;
		}
		return false;
	}

	public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

	/// <summary>Executes the delegates of the list in order; one-shot ones are removed after they ran. An exception is logged and the rest still run.</summary>
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		for (int i = 0; i < list.Count; ) {
			EventDelegate del = list[i];
			if (del != null) {
				try {
					del.Execute();
				} catch (Exception e) {
					Debug.LogException(e);
				}
				// The callee may have changed the list.
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) {
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback) {
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del) {
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot) {
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot) {
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(ev)) return;
		EventDelegate copy = new EventDelegate();
		copy.mTarget = ev.mTarget;
		copy.mMethodName = ev.mMethodName;
		copy.mCachedCallback = ev.mCachedCallback;
		copy.oneShot = oneShot;
		list.Add(copy);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback) {
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i) {
			if (list[i] != null && list[i].Equals(callback)) {
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev) {
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i) {
			if (list[i] != null && list[i].Equals(ev)) {
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
