/// <summary>
/// Which list a friend row is in.
/// </summary>
public enum eFriendListType
{
	FriendList = 1,
	FriendAddReq,
	RecommendFriend,
	SearchedFriend,
}
