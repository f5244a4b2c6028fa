// Stand-in of SmoothMoves' UserTriggerEvent: what a user trigger reports: the animation, its clip, bone, frame and tag.
namespace SmoothMoves {
	public class UserTriggerEvent {
		public BoneAnimation boneAnimation;
		public string animationName;
		public string boneName;
		public int frame;
		public string tag = "";
	}
}
