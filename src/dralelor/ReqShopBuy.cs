using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SHOP_BUY; the server answers with ResShopBuy.
	[ProtoContract]
	public class ReqShopBuy {
		[ProtoMember(1)] public int shop_index;
	}
}
