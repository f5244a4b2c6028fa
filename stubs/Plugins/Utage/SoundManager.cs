// Stand-in of Utage's SoundManager: plays and stops its streams as state; nothing is heard.
using System.Collections.Generic;
using UnityEngine;

namespace Utage {
	public class SoundManager : MonoBehaviour {
		public enum StreamType {
			Bgm,
			Se,
			Ambience,
			Voice
		}

		readonly Dictionary<StreamType, AssetFile> playing = new Dictionary<StreamType, AssetFile>();

		public void Play(StreamType type, AssetFile file, bool isLoop, bool isReplay) { playing[type] = file; }

		public void Stop(StreamType type) { Stop(type, 0f); }

		public void Stop(StreamType type, float fadeTime) { playing.Remove(type); }

		public bool IsPlaying(StreamType type) { return playing.ContainsKey(type); }
	}
}
