// Stand-in of Unity's Coroutine: a running enumerator stack of a MonoBehaviour, stepped by the Engine frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;			// what the top enumerator yielded
		internal int m_WaitFrame;		// frame at which it yielded
		internal bool m_WaitInEnd;		// yielded during the end-of-frame pass
		internal float m_WaitUntil;		// WaitForSeconds due time
		internal bool m_Done;

		internal Coroutine() { }
	}
}
