/*
 * Describes one PvP skill use as a protobuf-net message; targets on the player's own side are long
 * ids, while opposing targets are int ids.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_USE_SKILL; the server answers with ResPvPUseSkill.
	[ProtoContract]
	public class ReqPvPUseSkill {
		[ProtoMember(1)] public bool is_my_hero;
		/// <summary>
		/// The lists start empty rather than null, so targets can be added without a null check.
		/// </summary>
		[ProtoMember(2)] public List<long> learn_skill_target_my_hero = new List<long>();
		[ProtoMember(3)] public List<int> learn_skill_target_vs_hero = new List<int>();
		[ProtoMember(4)] public long reserved_time;
		[ProtoMember(5)] public int skill;
		[ProtoMember(6)] public long skill_user_sn;
		[ProtoMember(7)] public List<long> target_my_hero = new List<long>();
		[ProtoMember(8)] public List<int> target_vs_hero = new List<int>();
		[ProtoMember(9)] public long time;
	}
}
