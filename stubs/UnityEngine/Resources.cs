// Stand-in of Unity's Resources: a text asset is the file under Engine.ResourcesPath (name without extension);
// a prefab or other asset is a blank placeholder of the asked type, named after the path, the same one each time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// This stub's UnloadAsset does nothing, where Unity frees the asset. Its UnloadUnusedAssets is
	/// finished on return, where Unity's operation completes asynchronously. Its LoadAll finds only
	/// text files, and only when TextAsset fits the asked type, so any other type gives an empty
	/// array where Unity returns the folder's matching assets.
	/// </summary>
	public static class Resources {
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		internal static string TextFile(string path) {
			string root = Engine.ResourcesPath;
			foreach (string ext in s_TextExtensions) {
				string f = Path.Combine(root, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance) {
			if (path == null) return null;
			Type type = systemTypeInstance;
			string file = type.IsAssignableFrom(typeof(TextAsset)) ? TextFile(path) : null;
			if (file != null) type = typeof(TextAsset);
			else if (type == typeof(Object)) type = typeof(GameObject);
			string key = type.FullName + ":" + path;
			if (s_Loaded.TryGetValue(key, out Object cached) && cached) return cached;
			Object result;
			if (file != null) result = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			else if (type == typeof(TextAsset)) return null;
			else result = Placeholder(path, type);
			if ((object)result != null) s_Loaded[key] = result;
			return result;
		}

		// A blank asset of the asked type: GameObjects are prefabs (not in the scene; Instantiate makes scene copies).
		internal static Object Placeholder(string path, Type type) {
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject)) {
				GameObject prefab = AssetObject(name);
				if (Engine.Dress != null) Engine.Dress(path, prefab);
				return prefab;
			}
			if (typeof(Component).IsAssignableFrom(type)) {
				GameObject go = AssetObject(name);
				Component c = go.AddComponent(type);
				return c;
			}
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
			if (type == typeof(Material)) return new Material((Shader)null) { name = name };
			if (type == typeof(Shader)) return Shader.Find(name);
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}

		internal static GameObject AssetObject(string name) {
			bool asset = Lifecycle.s_CreatingAsset;
			Lifecycle.s_CreatingAsset = true;
			try {
				return new GameObject(name) { m_Placeholder = true };
			} finally {
				Lifecycle.s_CreatingAsset = asset;
			}
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Engine.ResourcesPath, path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir)) {
				List<string> files = new List<string>(Directory.GetFiles(dir));
				files.Sort(StringComparer.Ordinal);
				foreach (string f in files) {
					Object o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), systemTypeInstance);
					if ((object)o != null) list.Add(o);
				}
			}
			return list.ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object {
			Object[] all = LoadAll(path, typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_IsDone = true }; }

		internal static void Clear() { s_Loaded.Clear(); }
	}
}
