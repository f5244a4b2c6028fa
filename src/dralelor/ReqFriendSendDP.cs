using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendSendDP {
		[ProtoMember(1)] public long friend_sn;
	}
}
