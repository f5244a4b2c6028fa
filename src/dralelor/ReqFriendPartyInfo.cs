using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_PARTY_INFO; the server answers with ResFriendPartyInfo.
	[ProtoContract]
	public class ReqFriendPartyInfo {
		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public int party_no;
	}
}
