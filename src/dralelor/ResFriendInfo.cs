using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResFriendInfo {
		[ProtoMember(1)] public FriendUserSimple friend;
		[ProtoMember(2)] public string kako_user_no;
	}
}
