/*
 * Holds the fields of a devil castle reward response. protobuf-net fills each public field from
 * the wire field whose number its ProtoMember attribute gives, so the tag numbers, not the order
 * of declaration, decide the mapping. Every list field starts empty, so a repeated field the reply
 * omits decodes as an empty list rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_REWARD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleReward {
		/// <summary>
		/// A reply without a result field keeps the default 0, which reads as OK.
		/// </summary>
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			IsCompleted = 3,
		}

		[ProtoMember(1)] public List<int> currentElement = new List<int>();
		[ProtoMember(2)] public List<int> currentMaterial = new List<int>();
		[ProtoMember(3)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(4)] public int current_gold;
		[ProtoMember(5)] public List<int> gainElement = new List<int>();
		[ProtoMember(6)] public List<int> gainMaterial = new List<int>();
		[ProtoMember(7)] public int gain_cash;
		[ProtoMember(8)] public List<int> gain_enchant_stone = new List<int>();
		[ProtoMember(9)] public int gain_gold;
		[ProtoMember(10)] public List<Hero> hero = new List<Hero>();
		[ProtoMember(11)] public int lost_gold;
		[ProtoMember(12)] public int post_hero_count;
		[ProtoMember(13)] public int post_summon_stone_count;
		[ProtoMember(14)] public ResultCode result;
		[ProtoMember(15)] public List<Item> reward_item = new List<Item>();
		[ProtoMember(16)] public int steal_gold;
	}
}
