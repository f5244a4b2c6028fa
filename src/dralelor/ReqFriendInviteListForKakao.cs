using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendInviteListForKakao {
		[ProtoMember(1)] public int temp;
	}
}
