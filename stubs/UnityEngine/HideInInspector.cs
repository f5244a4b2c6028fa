// Stand-in of Unity's HideInInspector attribute: a marker only.
using System;

namespace UnityEngine {
	public sealed class HideInInspector : Attribute {
	}
}
