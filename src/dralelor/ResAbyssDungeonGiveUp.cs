/*
 * Receives the server's settlement after giving up an abyss dungeon run: gained and current
 * resource counts, reward heroes and items, and a wave number.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ABYSS_DUNGEON_GIVE_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAbyssDungeonGiveUp {
		public enum ResultCode {
			OK = 0,
		}

		/// <summary>
		/// able_count takes tag 1, so every other field sits one tag higher than in
		/// ResAbyssDungeonResult despite matching names.
		/// </summary>
		[ProtoMember(1)] public int able_count;
		[ProtoMember(2)] public List<int> currentElement = new List<int>();
		[ProtoMember(3)] public List<int> currentMaterial = new List<int>();
		[ProtoMember(4)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(5)] public int current_gold;
		[ProtoMember(6)] public List<int> gainElement = new List<int>();
		[ProtoMember(7)] public List<int> gainMaterial = new List<int>();
		[ProtoMember(8)] public int gain_cash;
		[ProtoMember(9)] public List<int> gain_enchant_stone = new List<int>();
		[ProtoMember(10)] public int gain_gold;
		[ProtoMember(11)] public List<Hero> hero = new List<Hero>();
		[ProtoMember(12)] public int post_hero_count;
		/// <summary>
		/// An absent result field decodes as 0, which is OK.
		/// </summary>
		[ProtoMember(13)] public ResultCode result;
		[ProtoMember(14)] public List<Item> reward_item = new List<Item>();
		[ProtoMember(15)] public int wave;
	}
}
