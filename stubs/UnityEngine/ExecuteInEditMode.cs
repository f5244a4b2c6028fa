// Stand-in of Unity's ExecuteInEditMode attribute: a marker only.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
