// Stand-in of Utage's UtageUiView: a screen of Utage's UI that opens (showing its object) and closes, remembering the view it was opened from.
using UnityEngine;

namespace Utage {
	public class UtageUiView : MonoBehaviour {
		protected UtageUiView prevView;

		public virtual void Open(UtageUiView prevView) {
			this.prevView = prevView;
			gameObject.SetActive(true);
		}

		public virtual void Close() { gameObject.SetActive(false); }
	}
}
