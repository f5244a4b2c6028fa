using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SHOP_INAPP_BUY_CONSUME; the server answers with ResShopInappBuyConsume.
	[ProtoContract]
	public class ReqShopInappBuyConsume {
		[ProtoMember(1)] public string payload;
		[ProtoMember(2)] public string product_id;
		[ProtoMember(3)] public eProviderType provider_type;
		[ProtoMember(4)] public string receipt;
	}
}
