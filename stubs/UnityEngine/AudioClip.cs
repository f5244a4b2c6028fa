// Stand-in of Unity's AudioClip: a named clip with its samples kept in memory; nothing is heard.
using System;

namespace UnityEngine {
	public sealed class AudioClip : Object {
		float[] m_Data = new float[0];

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, m_Data = new float[lengthSamples * channels] };
		}

		// Sample-frame offsets, as Unity: offsetSamples counts frames of all channels.
		public bool GetData(float[] data, int offsetSamples) {
			int start = offsetSamples * channels;
			int n = Math.Max(0, Math.Min(data.Length, m_Data.Length - start));
			Array.Copy(m_Data, start, data, 0, n);
			return true;
		}
		public bool SetData(float[] data, int offsetSamples) {
			int start = offsetSamples * channels;
			int n = Math.Max(0, Math.Min(data.Length, m_Data.Length - start));
			Array.Copy(data, 0, m_Data, start, n);
			return true;
		}
	}
}
