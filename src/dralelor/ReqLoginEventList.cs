using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqLoginEventList {
		[ProtoMember(1)] public int temp;
	}
}
