// Stand-in of Utage's TextArea2D: a 2D text; it holds its text, nothing is drawn.
using UnityEngine;

namespace Utage {
	public class TextArea2D : MonoBehaviour {
		public string text = "";
	}
}
