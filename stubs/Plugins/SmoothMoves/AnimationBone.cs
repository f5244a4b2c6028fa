// Stand-in of SmoothMoves' AnimationBone: a bone of a built BoneAnimation: its name and node index.
namespace SmoothMoves {
	public class AnimationBone {
		public string boneName = "";
		public int boneNodeIndex;
	}
}
