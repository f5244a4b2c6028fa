// Stand-in of Utage's AdvFadeSprites: sprites faded together by one colour; it keeps the colour, nothing is drawn.
using UnityEngine;

namespace Utage {
	public class AdvFadeSprites : MonoBehaviour {
		public Color LocalColor = Color.white;
	}
}
