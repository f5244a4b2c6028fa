using ProtoBuf;

namespace dralelor {
	// Response message RES_SHOP_INAPP_BUY_KEY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResShopInappBuyKey {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public string payload;
		[ProtoMember(2)] public ResultCode result;
	}
}
