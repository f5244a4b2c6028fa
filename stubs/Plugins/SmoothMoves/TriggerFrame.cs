// Stand-in of SmoothMoves' TriggerFrame: the texture trigger frame of a clip and its bones.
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
