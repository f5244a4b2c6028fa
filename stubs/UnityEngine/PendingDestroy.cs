// Engine stand-in's record of one Object.Destroy waiting for the end of the frame (or its delay).
namespace UnityEngine {
	internal sealed class PendingDestroy {
		internal Object m_Target;
		internal float m_Due;
	}
}
