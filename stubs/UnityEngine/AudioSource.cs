// Stand-in of Unity's AudioSource: clip, volume and play state kept; nothing is heard.
namespace UnityEngine {
	/// <summary>
	/// PlayOneShot does nothing here, and isPlaying never ends when the clip runs out.
	/// </summary>
	public sealed class AudioSource : Behaviour {
		bool m_Playing;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public int priority { get; set; } = 128;
		public bool isPlaying { get { return m_Playing && (object)clip != null; } }

		public void Play() { m_Playing = true; time = 0f; }
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { m_Playing = false; time = 0f; }
		public void Pause() { m_Playing = false; }
	}
}
