// Stand-in of Utage's AssetFile: a file of the engine's assets and who uses it; no file is read (its content is art that is not here), so a load ends at once.
using System.Collections.Generic;

namespace Utage {
	public class AssetFile {
		public string FileName;
		public bool IsLoadEnd;
		readonly HashSet<object> users = new HashSet<object>();

		public AssetFile(string fileName) { FileName = fileName; }

		public void AddLoadFlag(AssetFileLoadFlags flags) { }

		public void Use(object user) { users.Add(user); }

		public void Unuse(object user) { users.Remove(user); }
	}
}
