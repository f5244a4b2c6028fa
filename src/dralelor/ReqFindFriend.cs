using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FIND_FRIEND; the server answers with ResFindFriend.
	[ProtoContract]
	public class ReqFindFriend {
		[ProtoMember(1)] public string nick;
	}
}
