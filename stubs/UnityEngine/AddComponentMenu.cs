// Stand-in of Unity's AddComponentMenu attribute: an editor menu name, kept only.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public string componentMenu;
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public AddComponentMenu(string menuName, int order) { componentMenu = menuName; }
	}
}
