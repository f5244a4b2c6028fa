// Stand-in of Unity's WaitForFixedUpdate: a coroutine resumes the next frame.
namespace UnityEngine {
	public sealed class WaitForFixedUpdate : YieldInstruction {
	}
}
