// Stand-in of a SmoothMoves texture trigger frame (BoneAnimation.triggerFrames): the clip it belongs to and its bones' textures.
using System.Collections.Generic;

namespace SmoothMoves {
	public class TriggerFrame {
		public int clipIndex;
		public List<TriggerFrameBone> triggerFrameBones = new List<TriggerFrameBone>();

		public TriggerFrameBone GetTriggerFrameBone(int boneNodeIndex) {
			foreach (TriggerFrameBone b in triggerFrameBones) {
				if (b.boneNodeIndex == boneNodeIndex) return b;
			}
			return null;
		}
	}
}
