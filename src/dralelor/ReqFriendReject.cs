using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendReject {
		[ProtoMember(1)] public long friend_user_sn;
	}
}
