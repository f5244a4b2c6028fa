// Stand-in of Utage's AdvSoundSetting: the sound files by label; a label the setting lacks is its own path.
using System.Collections.Generic;

namespace Utage {
	public class AdvSoundSetting {
		public Dictionary<string, string> files = new Dictionary<string, string>();

		public string LabelToFilePath(string label, SoundType type) {
			string path;
			return files.TryGetValue(label, out path) ? path : label;
		}
	}
}
