/*
 * Receives the server's settlement of an abyss dungeon run: gained and current resource counts,
 * heroes, reward items and a wave number.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ABYSS_DUNGEON_RESULT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAbyssDungeonResult {
		public enum ResultCode {
			OK = 0,
		}

		/// <summary>
		/// Holds the same fields as ResAbyssDungeonGiveUp minus able_count, but starts at tag 1, so
		/// the two messages cannot share a decoder.
		/// </summary>
		[ProtoMember(1)] public List<int> currentElement = new List<int>();
		[ProtoMember(2)] public List<int> currentMaterial = new List<int>();
		[ProtoMember(3)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(4)] public int current_gold;
		[ProtoMember(5)] public List<int> gainElement = new List<int>();
		/// <summary>
		/// Element, material and enchant-stone counts arrive as int lists, which stay empty when
		/// the server sends none.
		/// </summary>
		[ProtoMember(6)] public List<int> gainMaterial = new List<int>();
		[ProtoMember(7)] public int gain_cash;
		[ProtoMember(8)] public List<int> gain_enchant_stone = new List<int>();
		[ProtoMember(9)] public int gain_gold;
		[ProtoMember(10)] public List<Hero> hero = new List<Hero>();
		[ProtoMember(11)] public int post_hero_count;
		[ProtoMember(12)] public ResultCode result;
		[ProtoMember(13)] public List<Item> reward_item = new List<Item>();
		[ProtoMember(14)] public int wave;
	}
}
