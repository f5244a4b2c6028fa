using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqOpenEquipSlot {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long material_hero_sn;
		[ProtoMember(3)] public eEquipSlot slot;
	}
}
