using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendVisit {
		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public bool is_pvp;
	}
}
