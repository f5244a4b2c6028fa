using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFindFriend {
		[ProtoMember(1)] public string nick;
	}
}
