using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendPartyInfo {
		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public int party_no;
	}
}
