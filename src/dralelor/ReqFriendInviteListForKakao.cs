using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_INVITE_LIST_FOR_KAKAO; the server answers with ResFriendInviteListForKakao.
	[ProtoContract]
	public class ReqFriendInviteListForKakao {
		[ProtoMember(1)] public int temp;
	}
}
