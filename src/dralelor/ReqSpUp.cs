using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSpUp {
		[ProtoMember(1)] public int temp;
	}
}
