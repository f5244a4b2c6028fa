using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_LIST; the server answers with ResFriendList.
	[ProtoContract]
	public class ReqFriendList {
		[ProtoMember(1)] public eFriendTab tab;
	}
}
