using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendList {
		[ProtoMember(1)] public eFriendTab tab;
	}
}
