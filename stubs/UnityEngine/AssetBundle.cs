// Stand-in of Unity's AssetBundle: a named bundle whose assets are blank placeholders, as Resources gives.
using System;

namespace UnityEngine {
	public sealed class AssetBundle : Object {
		public Object mainAsset { get { return Load(name); } }

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle { name = "bundle" }; }
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest(CreateFromMemoryImmediate(binary)); }
		public static AssetBundle CreateFromFile(string path) { return new AssetBundle { name = System.IO.Path.GetFileNameWithoutExtension(path) }; }

		public bool Contains(string name) { return !string.IsNullOrEmpty(name); }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type) { return Resources.Load(name, type); }
		public T LoadAsset<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type) { return Load(name, type); }
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
