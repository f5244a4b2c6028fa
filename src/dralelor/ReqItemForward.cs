using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ITEM_FORWARD; the server answers with ResItemForward.
	[ProtoContract]
	public class ReqItemForward {
		[ProtoMember(1)] public eEquipSlot slot;
		[ProtoMember(2)] public long source_hero_sn;
		[ProtoMember(3)] public long target_hero_sn;
		[ProtoMember(4)] public eEquipSlot target_slot;
	}
}
