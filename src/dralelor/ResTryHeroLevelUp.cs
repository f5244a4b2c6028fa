using ProtoBuf;

namespace dralelor {
	// Response message RES_TRY_HERO_LEVEL_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResTryHeroLevelUp {
		[ProtoMember(1)] public Stat current_stat;
		[ProtoMember(2)] public int exp;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public int result;
		[ProtoMember(5)] public int try_level_up_count;
		[ProtoMember(6)] public Stat up_stat;
	}
}
