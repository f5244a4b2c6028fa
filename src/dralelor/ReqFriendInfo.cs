using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_INFO; the server answers with ResFriendInfo.
	[ProtoContract]
	public class ReqFriendInfo {
		[ProtoMember(1)] public string kako_user_no;
	}
}
