using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class Skill {
		[ProtoMember(1)] public int enchant_level;
		[ProtoMember(2)] public int index;
		[ProtoMember(3)] public int learn_skill_index;
	}
}
