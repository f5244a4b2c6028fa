using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDelFriend {
		[ProtoMember(1)] public long friend_sn;
	}
}
