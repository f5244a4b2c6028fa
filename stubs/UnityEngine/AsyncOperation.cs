// Stand-in of Unity's AsyncOperation: done when its work is carried out; a coroutine waits for it.
namespace UnityEngine {
	public class AsyncOperation : YieldInstruction {
		internal bool m_IsDone;
		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_IsDone ? 1f : 0f; } }
		public int priority { get; set; }
	}
}
