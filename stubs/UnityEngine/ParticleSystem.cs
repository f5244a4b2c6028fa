// Stand-in of Unity's ParticleSystem: play state and settings kept; it stops after its duration; nothing is drawn.
namespace UnityEngine {
	/// <summary>
	/// Unlike Unity, where Pause also pauses child systems and a later Play resumes from the paused
	/// time, this stub ignores withChildren and drops the elapsed time, so the next Play starts
	/// over from zero.
	/// </summary>
	public sealed class ParticleSystem : Component {
		bool m_Playing;
		float m_StartTime;

		public float duration { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public float time { get { return m_Playing ? Time.time - m_StartTime : 0f; } set { } }
		public bool isPlaying { get { return m_Playing && (loop || Time.time - m_StartTime < duration); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) {
			m_Playing = true;
			m_StartTime = Time.time;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) {
			m_Playing = false;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false);
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { m_Playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) {
			if (isPlaying) return true;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this && p.isPlaying) return true;
			return false;
		}
	}
}
