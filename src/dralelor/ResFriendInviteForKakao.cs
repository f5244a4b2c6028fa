using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_INVITE_FOR_KAKAO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendInviteForKakao {
		[ProtoMember(1)] public FriendInfoForKakao info;
		[ProtoMember(2)] public int total_invite_count;
	}
}
