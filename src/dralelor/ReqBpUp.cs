using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqBpUp {
		[ProtoMember(1)] public int temp;
	}
}
