// Stand-in of the clip state SmoothMoves' BoneAnimation gives by name: one animation's playback of a clip: wrap mode, speed, rate and time, as callers set them.
using UnityEngine;

namespace SmoothMoves {
	public class AnimationStateSM {
		public AnimationClipSM_Lite clip;
		public WrapMode wrapMode;
		public float speed = 1f;
		public float fps;
		public float time;
		public bool enabled;
		internal int lastFrame = -1;

		public AnimationStateSM(AnimationClipSM_Lite clip) {
			this.clip = clip;
			wrapMode = clip.wrapMode;
			fps = clip.fps;
		}

		public string name { get { return clip.animationName; } }
		public float length { get { return fps > 0f ? clip.frameCount / fps : 0f; } }
		public float normalizedTime {
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		// The frame the time stands at; setting it moves the time.
		public float frame {
			get { return time * fps; }
			set { time = fps > 0f ? value / fps : 0f; }
		}

		internal int frameIndex { get { return Mathf.Clamp((int)(time * fps), 0, Mathf.Max(clip.frameCount - 1, 0)); } }
	}
}
