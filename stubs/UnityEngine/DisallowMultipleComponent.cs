// Stand-in of Unity's DisallowMultipleComponent attribute: a marker only.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute {
	}
}
