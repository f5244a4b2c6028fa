using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqItemEquip {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long item_sn;
		[ProtoMember(3)] public eEquipSlot slot;
	}
}
