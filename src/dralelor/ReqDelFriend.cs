using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DEL_FRIEND; the server answers with ResDelFriend.
	[ProtoContract]
	public class ReqDelFriend {
		[ProtoMember(1)] public long friend_sn;
	}
}
