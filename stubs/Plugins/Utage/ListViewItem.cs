// Stand-in of Utage's ListViewItem: an item of a list view, with its button on or off.
using UnityEngine;

namespace Utage {
	public class ListViewItem : MonoBehaviour {
		public bool IsEnableButton = true;
	}
}
