using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Skill {
		[ProtoMember(1)] public int enchant_level;
		[ProtoMember(2)] public int index;
		[ProtoMember(3)] public int learn_skill_index;
	}
}
