// Stand-in of Utage's CameraManager: the object holding the scenario's cameras; the game only turns it on and off.
using UnityEngine;

namespace Utage {
	public class CameraManager : MonoBehaviour {
	}
}
