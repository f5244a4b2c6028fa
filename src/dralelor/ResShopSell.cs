using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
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
