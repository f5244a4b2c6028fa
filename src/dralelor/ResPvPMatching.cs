/*
 * Holds a decoded PvP matching reply: the player's and the opponent's heroes, the opponent's nick,
 * league, grade, rs and user skills, a critical table, the current bp and a result code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_PVP_MATCHING, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPvPMatching {
		public enum ResultCode {
			OK = 0,
			UNKOWN = 1,
			TABLE_NOT_FOUND = 2,
			ERROR = 3,
			TABLE_ERROR = 4,
		}

		/// <summary>
		/// A list of plain ints that starts empty, so a reply without a table gives an empty list
		/// rather than null.
		/// </summary>
		[ProtoMember(1)] public List<int> critical_table = new List<int>();
		[ProtoMember(2)] public int current_bp;
		/// <summary>
		/// my_hero and vs_hero share the element type PvPMatchingSimple, so code that handles one
		/// side can handle the other.
		/// </summary>
		[ProtoMember(3)] public List<PvPMatchingSimple> my_hero = new List<PvPMatchingSimple>();
		[ProtoMember(4)] public ResultCode result;
		[ProtoMember(5)] public List<PvPMatchingSimple> vs_hero = new List<PvPMatchingSimple>();
		[ProtoMember(6)] public ePvPLeague vs_league;
		[ProtoMember(7)] public int vs_league_grade;
		[ProtoMember(8)] public string vs_nick;
		[ProtoMember(9)] public int vs_rs;
		[ProtoMember(10)] public List<UserSkillInfo> vs_user_skill = new List<UserSkillInfo>();
	}
}
