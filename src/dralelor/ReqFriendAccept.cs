using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_ACCEPT; the server answers with ResFriendAccept.
	[ProtoContract]
	public class ReqFriendAccept {
		[ProtoMember(1)] public long friend_user_sn;
	}
}
