/*
 * Decodes a shop purchase reply: balances after the buy, cash spent, and the heroes and items
 * received. Each list starts empty, so an absent field leaves it empty, not null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_SHOP_BUY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResShopBuy {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public int current_gold;
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public int spend_cash;
		[ProtoMember(5)] public int current_count;
		[ProtoMember(6)] public List<Hero> hero = new List<Hero>();
		[ProtoMember(7)] public List<Item> item = new List<Item>();
	}
}
