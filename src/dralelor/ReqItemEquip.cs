using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ITEM_EQUIP; the server answers with ResItemEquip.
	[ProtoContract]
	public class ReqItemEquip {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long item_sn;
		[ProtoMember(3)] public eEquipSlot slot;
	}
}
