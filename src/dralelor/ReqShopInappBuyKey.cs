using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SHOP_INAPP_BUY_KEY; the server answers with ResShopInappBuyKey.
	[ProtoContract]
	public class ReqShopInappBuyKey {
		[ProtoMember(1)] public string product_id;
		[ProtoMember(2)] public eProviderType provider_type;
	}
}
