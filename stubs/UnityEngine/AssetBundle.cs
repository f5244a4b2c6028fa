// Stand-in of Unity's AssetBundle: its bytes are a zip of the bundle's data files (as the patch server
// stand-in sends them); a file of the asked name is a TextAsset, any other asset of a named type a blank
// placeholder as Resources gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public sealed class AssetBundle : Object {
		readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>();

		public Object mainAsset { get { return Load(name, typeof(GameObject)); } }

		internal static AssetBundle FromBytes(string name, byte[] binary) {
			AssetBundle bundle = new AssetBundle { name = name };
			if (binary != null && binary.Length > 0) {
				using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read)) {
					foreach (ZipArchiveEntry entry in zip.Entries) {
						using (MemoryStream ms = new MemoryStream()) {
							entry.Open().CopyTo(ms);
							bundle.m_Files[Path.GetFileNameWithoutExtension(entry.Name)] = ms.ToArray();
						}
					}
				}
			}
			return bundle;
		}

		public static AssetBundle CreateFromFile(string path) { return FromBytes(Path.GetFileNameWithoutExtension(path), File.Exists(path) ? File.ReadAllBytes(path) : null); }

		public bool Contains(string name) { return !string.IsNullOrEmpty(name); }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type) {
			byte[] bytes;
			if (name != null && m_Files.TryGetValue(name, out bytes) && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(bytes) { name = name };
			// An asset asked for without its type (a sound) is art whose kind is unknown here: not in the bundle.
			if (type == typeof(Object)) return null;
			return Resources.Load(name, type);
		}
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
