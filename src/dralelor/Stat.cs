/*
 * Holds one set of combat numbers. ResTryHeroLevelUp carries two, current_stat and up_stat, each
 * decoded from its own nested message.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Stat {
		[ProtoMember(1)] public int attack;
		[ProtoMember(2)] public int attack_speed;
		[ProtoMember(3)] public int critical;
		[ProtoMember(4)] public int defence;
		[ProtoMember(5)] public int evade;
		[ProtoMember(6)] public int hp;
		[ProtoMember(7)] public int max_hp;
	}
}
