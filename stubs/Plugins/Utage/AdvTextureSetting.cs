// Stand-in of Utage's AdvTextureSetting: the texture files by label; a label the setting lacks is its own path.
using System.Collections.Generic;

namespace Utage {
	public class AdvTextureSetting {
		public Dictionary<string, string> files = new Dictionary<string, string>();

		public string LabelToFilePath(string label) {
			string path;
			return files.TryGetValue(label, out path) ? path : label;
		}
	}
}
