// Stand-in of SmoothMoves' KeyframeSM: a keyframe of one bone in a clip: its frame, pivot and user trigger.
using UnityEngine;

namespace SmoothMoves {
	public class KeyframeSM {
		public int boneDataIndex;
		public int frame;
		public Vector2 pivotOffset;
		// A keyframe with userTriggerCallback set raises a UserTriggerEvent when playback reaches its frame.
		public bool userTriggerCallback;
		public string userTriggerTag = "";
	}
}
