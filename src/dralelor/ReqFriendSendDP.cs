using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_SEND_DP; the server answers with ResFriendSendDP.
	[ProtoContract]
	public class ReqFriendSendDP {
		[ProtoMember(1)] public long friend_sn;
	}
}
