// Stand-in of Unity's WaitForSeconds: a coroutine resumes after that much scaled time.
namespace UnityEngine {
	public sealed class WaitForSeconds : YieldInstruction {
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
