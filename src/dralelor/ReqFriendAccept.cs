using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendAccept {
		[ProtoMember(1)] public long friend_user_sn;
	}
}
