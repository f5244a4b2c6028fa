using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqShopBuy {
		[ProtoMember(1)] public int shop_index;
	}
}
