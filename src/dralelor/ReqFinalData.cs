using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFinalData {
		[ProtoMember(1)] public int temp;
	}
}
