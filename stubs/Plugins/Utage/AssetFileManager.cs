// Stand-in of Utage's AssetFileManager: the engine's files by path; loading one marks it loaded for its user.
using System.Collections.Generic;

namespace Utage {
	public static class AssetFileManager {
		static readonly Dictionary<string, AssetFile> files = new Dictionary<string, AssetFile>();

		public static AssetFile GetFileCreateIfMissing(string path) {
			AssetFile file;
			if (!files.TryGetValue(path, out file)) {
				file = new AssetFile(path);
				files[path] = file;
			}
			return file;
		}

		public static void Load(AssetFile file, object user) {
			file.Use(user);
			file.IsLoadEnd = true;
		}
	}
}
