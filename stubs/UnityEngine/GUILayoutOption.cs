// Stand-in of Unity's GUILayoutOption: a layout hint; nothing is laid out.
namespace UnityEngine {
	public sealed class GUILayoutOption {
		internal GUILayoutOption() { }
	}
}
