using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ITEM_ENCHANT; the server answers with ResItemEnchant.
	[ProtoContract]
	public class ReqItemEnchant {
		[ProtoMember(1)] public long item_sn;
		[ProtoMember(2)] public long resource_item_sn;
	}
}
