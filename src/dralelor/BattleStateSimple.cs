/*
 * Wire record for one battle step, with attacker and target serials, hp values, a skill code and
 * three flags, serialized by protobuf-net under tags 1 to 8.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class BattleStateSimple {
		[ProtoMember(1)] public long attacker_sn;
		[ProtoMember(2)] public int hp;
		[ProtoMember(3)] public int hp_variable;
		[ProtoMember(4)] public bool is_buff;
		[ProtoMember(5)] public bool is_double_attack;
		[ProtoMember(6)] public bool is_monster;
		[ProtoMember(7)] public int skill;
		[ProtoMember(8)] public long sn;
	}
}
