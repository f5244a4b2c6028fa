using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPpUp {
		[ProtoMember(1)] public int temp;
	}
}
