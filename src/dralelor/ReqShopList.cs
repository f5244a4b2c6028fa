using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqShopList {
		[ProtoMember(1)] public int temp;
	}
}
