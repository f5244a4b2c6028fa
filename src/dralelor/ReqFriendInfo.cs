using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendInfo {
		[ProtoMember(1)] public string kako_user_no;
	}
}
