/*
 * Carries an in-app purchase report to the server as ten protobuf fields, with string fields
 * holding store data and provider_type naming the store.
 */
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SHOP_INAPP_BUY; the server answers with ResShopInappBuy.
	[ProtoContract]
	public class ReqShopInappBuy {
		/// <summary>
		/// Strings left null are omitted from the encoded message.
		/// </summary>
		[ProtoMember(1)] public string app_code;
		[ProtoMember(2)] public string country_code;
		[ProtoMember(3)] public bool is_more_ios61;
		[ProtoMember(4)] public int is_test_pay;
		[ProtoMember(5)] public string order_id;
		[ProtoMember(6)] public string payload;
		[ProtoMember(7)] public string product_id;
		[ProtoMember(8)] public eProviderType provider_type;
		[ProtoMember(9)] public string receipt;
		[ProtoMember(10)] public string tracking_code;
	}
}
