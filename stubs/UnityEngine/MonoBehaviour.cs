// Stand-in of Unity's MonoBehaviour: lifecycle state, Invoke and coroutines, run by the Engine frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Live;	// OnEnable called, OnDisable not yet

		public void Invoke(string methodName, float time) { Lifecycle.AddInvoke(this, methodName, time, -1f); }
		public void CancelInvoke() { Lifecycle.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Lifecycle.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Lifecycle.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Lifecycle.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Lifecycle.StartCoroutine(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Lifecycle.StartCoroutine(this, methodName, value, true); }
		public void StopCoroutine(string methodName) { Lifecycle.StopCoroutines(this, c => c.m_MethodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Lifecycle.StopCoroutines(this, c => c.m_Routine == routine); }
		public void StopCoroutine(Coroutine routine) { Lifecycle.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Lifecycle.StopCoroutines(this, c => true); }
	}
}
