using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SHOP_SELL; the server answers with ResShopSell.
	[ProtoContract]
	public class ReqShopSell {
		[ProtoMember(1)] public int item_code;
		[ProtoMember(2)] public int item_count;
		[ProtoMember(3)] public long item_sn;
	}
}
