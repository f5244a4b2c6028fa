using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_OPEN_EQUIP_SLOT; the server answers with ResOpenEquipSlot.
	[ProtoContract]
	public class ReqOpenEquipSlot {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long material_hero_sn;
		[ProtoMember(3)] public eEquipSlot slot;
	}
}
