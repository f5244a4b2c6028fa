using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResFriendInviteForKakao {
		[ProtoMember(1)] public FriendInfoForKakao info;
		[ProtoMember(2)] public int total_invite_count;
	}
}
