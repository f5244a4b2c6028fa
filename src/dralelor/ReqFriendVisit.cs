using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_VISIT; the server answers with ResFriendVisit.
	[ProtoContract]
	public class ReqFriendVisit {
		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public bool is_pvp;
	}
}
