/*
 * Monster record: code, element and element level, formation, grade, level, leader flag, two skill
 * codes, table references and a nested Stat.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Monster {
		[ProtoMember(1)] public int code;
		[ProtoMember(2)] public global::eElement element;
		[ProtoMember(3)] public int element_level;
		[ProtoMember(4)] public ePartyFormation formation;
		[ProtoMember(5)] public int grade;
		[ProtoMember(6)] public bool is_leader;
		[ProtoMember(7)] public int level;
		[ProtoMember(8)] public int propensity_index;
		[ProtoMember(9)] public int skill1;
		[ProtoMember(10)] public int skill2;
		/// <summary>
		/// sn is an int here, as in BattleStatusMonster, while hero serials are longs.
		/// </summary>
		[ProtoMember(11)] public int sn;
		[ProtoMember(12)] public Stat stat;
		[ProtoMember(13)] public int stat_index;
		[ProtoMember(14)] public int table_seq;
	}
}
