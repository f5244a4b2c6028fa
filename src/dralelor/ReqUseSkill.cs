/*
 * Reports one skill use to the server: skill code, user serial, hero and monster target lists, and
 * the reserved_time and time values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USE_SKILL; the server answers with ResUseSkill.
	[ProtoContract]
	public class ReqUseSkill {
		/// <summary>
		/// Kept in step with ReqSuperBossUseSkill, which uses the same nine tags.
		/// </summary>
		[ProtoMember(1)] public bool is_monster;
		[ProtoMember(2)] public List<long> learn_skill_target_hero = new List<long>();
		[ProtoMember(3)] public List<int> learn_skill_target_monster = new List<int>();
		[ProtoMember(4)] public long reserved_time;
		[ProtoMember(5)] public int skill;
		[ProtoMember(6)] public long skill_user_sn;
		[ProtoMember(7)] public List<long> target_hero = new List<long>();
		[ProtoMember(8)] public List<int> target_monster = new List<int>();
		[ProtoMember(9)] public long time;
	}
}
