/*
 * Holds a decoded reply for taking several posts at once. For each resource there is a current_
 * field with the total after the take and a gain_ field with the amount received. Element,
 * material and enchant stone values come as integer lists rather than single counts. The posts
 * taken, and any heroes and items granted, arrive as lists, next to one result code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_POST_TAKE_GROUP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPostTakeGroup {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
			ERROR2 = 2,
			NOT_FOUND_POST = 3,
		}

		/// <summary>
		/// This list, like every list field here, starts empty, so a reply without entries yields
		/// an empty list rather than null.
		/// </summary>
		[ProtoMember(1)] public List<int> currentElement = new List<int>();
		[ProtoMember(2)] public List<int> currentMaterial = new List<int>();
		[ProtoMember(3)] public int current_abyss_dungeon_ticket;
		[ProtoMember(4)] public int current_boss_key;
		[ProtoMember(5)] public int current_bp;
		[ProtoMember(6)] public int current_cash;
		[ProtoMember(7)] public int current_change_ether_ticket;
		[ProtoMember(8)] public int current_cp;
		[ProtoMember(9)] public int current_dp;
		[ProtoMember(10)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(11)] public int current_gold;
		[ProtoMember(12)] public int current_premium_simulation_ticket;
		[ProtoMember(13)] public int current_pvp_point;
		[ProtoMember(14)] public int current_save_dp;
		[ProtoMember(15)] public int current_simulation_ticket;
		[ProtoMember(16)] public int current_sp;
		[ProtoMember(17)] public int current_usp;
		/// <summary>
		/// gainElement, gainMaterial and gain_enchant_stone are lists like their current_
		/// counterparts, so a reader pairing the two has to match entries by position.
		/// </summary>
		[ProtoMember(18)] public List<int> gainElement = new List<int>();
		[ProtoMember(19)] public List<int> gainMaterial = new List<int>();
		[ProtoMember(20)] public int gain_abyss_dungeon_ticket;
		[ProtoMember(21)] public int gain_boss_key;
		[ProtoMember(22)] public int gain_bp;
		[ProtoMember(23)] public int gain_cash;
		[ProtoMember(24)] public int gain_change_ether_ticket;
		[ProtoMember(25)] public int gain_cp;
		[ProtoMember(26)] public List<int> gain_enchant_stone = new List<int>();
		[ProtoMember(27)] public int gain_gold;
		[ProtoMember(28)] public int gain_premium_simulation_ticket;
		[ProtoMember(29)] public int gain_pvp_point;
		[ProtoMember(30)] public int gain_save_dp;
		[ProtoMember(31)] public int gain_simulation_ticket;
		[ProtoMember(32)] public int gain_sp;
		[ProtoMember(33)] public int gain_usp;
		/// <summary>
		/// Serials of the posts the reply covers; with several posts taken at once, this is the
		/// only place their identities appear.
		/// </summary>
		[ProtoMember(34)] public List<long> post_sn = new List<long>();
		/// <summary>
		/// If the bytes carry no result, this keeps its default of 0, which reads as SUCCESS.
		/// </summary>
		[ProtoMember(35)] public ResultCode result;
		[ProtoMember(36)] public List<Hero> reward_hero = new List<Hero>();
		[ProtoMember(37)] public List<Item> reward_item = new List<Item>();
	}
}
