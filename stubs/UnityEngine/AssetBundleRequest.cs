// Stand-in of Unity's AssetBundleRequest: done at once with its asset.
namespace UnityEngine {
	public sealed class AssetBundleRequest : AsyncOperation {
		readonly Object m_Asset;
		internal AssetBundleRequest(Object asset) { m_Asset = asset; m_IsDone = true; }
		public Object asset { get { return m_Asset; } }
	}
}
