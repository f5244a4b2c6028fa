// Stand-in of Unity's AssetBundleCreateRequest: done at once with its bundle.
namespace UnityEngine {
	public sealed class AssetBundleCreateRequest : AsyncOperation {
		readonly AssetBundle m_Bundle;
		internal AssetBundleCreateRequest(AssetBundle bundle) { m_Bundle = bundle; m_IsDone = true; }
		public AssetBundle assetBundle { get { return m_Bundle; } }
	}
}
