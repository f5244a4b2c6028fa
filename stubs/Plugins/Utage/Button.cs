// Stand-in of Utage's Button: a 2D button that sends its tap to its target.
using UnityEngine;

namespace Utage {
	public class Button : MonoBehaviour {
	}
}
