using ProtoBuf;

namespace dralelor {
	// Response message RES_GIANT_BOSS_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResGiantBossInfo {
		[ProtoMember(1)] public GiantBossInfo info;
		[ProtoMember(2)] public int last_season_giant_boss_index;
		[ProtoMember(3)] public int last_season_giant_boss_level;
	}
}
