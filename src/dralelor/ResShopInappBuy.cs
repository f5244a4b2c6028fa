using ProtoBuf;

namespace dralelor {
	// Response message RES_SHOP_INAPP_BUY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResShopInappBuy {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public ResultCode result;
	}
}
