/*
 * Level-up result for the hero with hero_sn: new level, exp and a first-max-level flag.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class HeroLevelUpSimple {
		[ProtoMember(1)] public int exp;
		[ProtoMember(2)] public long hero_sn;
		[ProtoMember(3)] public bool is_first_max_level;
		[ProtoMember(4)] public int level;
	}
}
