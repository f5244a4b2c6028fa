using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_SHOP_SELL, decoded from the bytes of a response.
	[ProtoContract]
	public class ResShopSell {
		public enum ResultCode {
			SUCCESS = 0,
			Success = 1,
			Unknown = 2,
			ErrorParamHeroSn = 3,
			ErrorGoldLimit = 4,
		}

		[ProtoMember(1)] public int current_gold;
		[ProtoMember(2)] public int gain_gold;
		[ProtoMember(3)] public List<Item> item = new List<Item>();
		[ProtoMember(4)] public ResultCode result;
	}
}
