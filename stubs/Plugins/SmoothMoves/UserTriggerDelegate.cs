// Stand-in of SmoothMoves' UserTriggerDelegate: the callback a BoneAnimation calls at each user trigger frame.
namespace SmoothMoves {
	public delegate void UserTriggerDelegate(UserTriggerEvent userTriggerEvent);
}
