using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SKILL_RETRY_ENCHANT; the server answers with ResSkillRetryEnchant.
	[ProtoContract]
	public class ReqSkillRetryEnchant {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public eSkillSlot skill_slot;
	}
}
