using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_INVENTORY_ITEM_USE; the server answers with ResInventoryItemUse.
	[ProtoContract]
	public class ReqInventoryItemUse {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long item_sn;
	}
}
