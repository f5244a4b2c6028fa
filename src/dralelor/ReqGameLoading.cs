using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqGameLoading {
		[ProtoMember(1)] public int temp;
	}
}
