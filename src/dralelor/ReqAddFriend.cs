using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAddFriend {
		[ProtoMember(1)] public long friend_sn;
	}
}
