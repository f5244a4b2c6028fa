using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResShopBuy {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public int current_gold;
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public int spend_cash;
	}
}
