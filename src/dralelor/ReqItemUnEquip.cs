using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ITEM_UNEQUIP; the server answers with ResItemUnEquip.
	[ProtoContract]
	public class ReqItemUnEquip {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public eEquipSlot slot;
	}
}
