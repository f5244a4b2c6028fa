using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendInfo {
		[ProtoMember(1)] public FriendUserSimple friend;
		[ProtoMember(2)] public string kako_user_no;
	}
}
