using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqShopInappBuyKey {
		[ProtoMember(1)] public string product_id;
		[ProtoMember(2)] public eProviderType provider_type;
	}
}
