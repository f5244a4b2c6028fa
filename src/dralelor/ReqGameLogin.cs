using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqGameLogin {
		[ProtoMember(1)] public int temp;
	}
}
