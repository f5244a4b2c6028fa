using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChangeNick {
		[ProtoMember(1)] public string nick;
	}
}
