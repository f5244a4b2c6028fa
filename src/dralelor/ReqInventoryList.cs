using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqInventoryList {
		[ProtoMember(1)] public int temp;
	}
}
