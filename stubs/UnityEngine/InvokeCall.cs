// Engine stand-in's record of one pending MonoBehaviour.Invoke.
namespace UnityEngine {
	internal sealed class InvokeCall {
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal float m_Due;
		internal bool m_Repeat;
		internal float m_Rate;
		internal bool m_Cancelled;
	}
}
