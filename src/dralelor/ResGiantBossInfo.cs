using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResGiantBossInfo {
		[ProtoMember(1)] public GiantBossInfo info;
		[ProtoMember(2)] public int last_season_giant_boss_index;
		[ProtoMember(3)] public int last_season_giant_boss_level;
	}
}
