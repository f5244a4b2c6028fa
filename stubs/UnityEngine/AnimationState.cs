// Stand-in of Unity's AnimationState: one clip's play state inside an Animation.
namespace UnityEngine {
	/// <summary>
	/// Nothing is sampled here; time follows Time.time since start and reads 0 while disabled.
	/// </summary>
	public sealed class AnimationState {
		internal bool m_Playing;
		internal float m_StartTime;

		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return (object)clip == null ? 0f : clip.length; } }
		public float time { get { return m_Playing ? (Time.time - m_StartTime) * speed : 0f; } set { m_StartTime = Time.time - value; } }
		public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
		internal bool Running { get { return m_Playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); } }
	}
}
