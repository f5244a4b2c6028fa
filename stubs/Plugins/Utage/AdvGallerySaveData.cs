// Stand-in of Utage's AdvGallerySaveData: the scenario labels the player has seen, for the scene gallery.
using System.Collections.Generic;

namespace Utage {
	public class AdvGallerySaveData {
		readonly HashSet<string> sceneLabels = new HashSet<string>();

		public bool CheckSceneLabels(string label) { return sceneLabels.Contains(label); }
	}
}
