/*
 * Giant boss settings for an event dungeon: a battle turn limit and two int pairs, need_bp1 with
 * bp1_damage_rate and need_bp2 with bp2_damage_rate.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventDungeonGiantBossInfo {
		[ProtoMember(1)] public int bp1_damage_rate;
		[ProtoMember(2)] public int bp2_damage_rate;
		[ProtoMember(3)] public int limit_battle_turn;
		[ProtoMember(4)] public int need_bp1;
		[ProtoMember(5)] public int need_bp2;
	}
}
