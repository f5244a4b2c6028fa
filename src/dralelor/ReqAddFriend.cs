using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ADD_FRIEND; the server answers with ResAddFriend.
	[ProtoContract]
	public class ReqAddFriend {
		[ProtoMember(1)] public long friend_sn;
	}
}
