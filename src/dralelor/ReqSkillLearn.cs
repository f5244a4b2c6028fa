using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SKILL_LEARN; the server answers with ResSkillLearn.
	[ProtoContract]
	public class ReqSkillLearn {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public long resource_hero_sn;
		[ProtoMember(3)] public eSkillSlot resource_skill_slot;
		[ProtoMember(4)] public eSkillSlot skill_slot;
		[ProtoMember(5)] public int tutorial_job_index;
	}
}
