using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSkillRetryEnchant {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public eSkillSlot skill_slot;
	}
}
