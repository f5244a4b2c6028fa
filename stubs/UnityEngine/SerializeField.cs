// Stand-in of Unity's SerializeField attribute: a marker only.
using System;

namespace UnityEngine {
	public sealed class SerializeField : Attribute {
	}
}
