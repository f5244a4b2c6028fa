// Stand-in of SmoothMoves' BoneAnimationData: the asset a BoneAnimation is built from: bones and clips with their keyframes.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves {
	public class BoneAnimationData : ScriptableObject {
		public List<BoneData> boneDataList = new List<BoneData>();
		public List<AnimationClipSM_Lite> animationClips = new List<AnimationClipSM_Lite>();

		public int GetBoneDataIndexFromName(string boneName, bool caseSensitive) {
			for (int i = 0; i < boneDataList.Count; i++) {
				if (string.Compare(boneDataList[i].boneName, boneName, !caseSensitive) == 0) return i;
			}
			return -1;
		}

		// The keyframeIndex-th keyframe of the bone in the clip, or null.
		public KeyframeSM GetKeyframe(int clipIndex, int boneDataIndex, int keyframeIndex) {
			if (clipIndex < 0 || clipIndex >= animationClips.Count) return null;
			int n = 0;
			foreach (KeyframeSM k in animationClips[clipIndex].keyframes) {
				if (k.boneDataIndex != boneDataIndex) continue;
				if (n == keyframeIndex) return k;
				n++;
			}
			return null;
		}
	}
}
