using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendInviteForKakao {
		[ProtoMember(1)] public string user_id;
	}
}
