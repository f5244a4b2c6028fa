using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqItemUnEquip {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public eEquipSlot slot;
	}
}
