/*
 * One matched PvP hero, with combat values as ints, formation, job, enchant level, two skills and
 * the hero sn.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class PvPMatchingSimple {
		[ProtoMember(1)] public int att;
		[ProtoMember(2)] public int attack_speed;
		[ProtoMember(3)] public int critical;
		[ProtoMember(4)] public int def;
		[ProtoMember(5)] public int enchant_level;
		[ProtoMember(6)] public int evade;
		[ProtoMember(7)] public ePartyFormation formation;
		[ProtoMember(8)] public int hp;
		[ProtoMember(9)] public int job_index;
		[ProtoMember(10)] public int job_level;
		/// <summary>
		/// Skill fields have no initializer, so a skill the sender leaves out is null after
		/// deserialization.
		/// </summary>
		[ProtoMember(11)] public Skill skill1;
		[ProtoMember(12)] public Skill skill2;
		[ProtoMember(13)] public long sn;
	}
}
