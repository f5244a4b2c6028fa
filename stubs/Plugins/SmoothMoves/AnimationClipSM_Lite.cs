// Stand-in of SmoothMoves' AnimationClipSM_Lite: a named clip: its frame count, rate, wrap mode and keyframes.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves {
	public class AnimationClipSM_Lite {
		public string animationName = "";
		public int frameCount = 30;
		public float fps = 30f;
		public WrapMode wrapMode = WrapMode.Default;
		public List<KeyframeSM> keyframes = new List<KeyframeSM>();
	}
}
