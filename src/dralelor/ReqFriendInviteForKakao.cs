using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_INVITE_FOR_KAKAO; the server answers with ResFriendInviteForKakao.
	[ProtoContract]
	public class ReqFriendInviteForKakao {
		[ProtoMember(1)] public string user_id;
	}
}
