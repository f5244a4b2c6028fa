/// <summary>
/// Invite state of a Kakao friend row.
/// </summary>
public enum eKakaoInviteState
{
	_None = 0,
	Ready,
	Invited,
	CannotInvite,
}
