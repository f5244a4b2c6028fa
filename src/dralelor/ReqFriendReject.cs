using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_REJECT; the server answers with ResFriendReject.
	[ProtoContract]
	public class ReqFriendReject {
		[ProtoMember(1)] public long friend_user_sn;
	}
}
