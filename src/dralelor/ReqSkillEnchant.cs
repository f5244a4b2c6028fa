using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SKILL_ENCHANT; the server answers with ResSkillEnchant.
	[ProtoContract]
	public class ReqSkillEnchant {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long resource_hero_sn;
		[ProtoMember(3)] public eSkillSlot skill_slot;
	}
}
