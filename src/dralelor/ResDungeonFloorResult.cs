/*
 * Holds the result of finishing a dungeon floor. protobuf-net fills each of the 23 tagged fields,
 * and every list field is preset empty, so a reply that omits one yields an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_FLOOR_RESULT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonFloorResult {
		/// <summary>
		/// FLOOR_MISMATCH is 1. A reply without a result field decodes as 0, which is OK, so a
		/// mismatch only shows when a nonzero value is written.
		/// </summary>
		public enum ResultCode {
			OK = 0,
			FLOOR_MISMATCH = 1,
		}

		[ProtoMember(1)] public int bit_mission;
		[ProtoMember(2)] public int clear_floor;
		[ProtoMember(3)] public int clear_time;
		[ProtoMember(4)] public List<int> currentElement = new List<int>();
		[ProtoMember(5)] public int currentGold;
		[ProtoMember(6)] public List<int> currentMaterial = new List<int>();
		[ProtoMember(7)] public int currentUserExp;
		[ProtoMember(8)] public int current_boss_key;
		[ProtoMember(9)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(10)] public int gainCash;
		[ProtoMember(11)] public int gainGold;
		[ProtoMember(12)] public int gainUserExp;
		[ProtoMember(13)] public int gain_boss_key;
		[ProtoMember(14)] public List<HeroSimpleExp> hero_exp = new List<HeroSimpleExp>();
		[ProtoMember(15)] public bool is_all_clear_monster;
		[ProtoMember(16)] public List<MaterialBox> materialBox = new List<MaterialBox>();
		[ProtoMember(17)] public int now_epilogue;
		[ProtoMember(18)] public int post_hero_count;
		/// <summary>
		/// result sits at tag 19. A new field must use a number that none of the existing fields
		/// already holds.
		/// </summary>
		[ProtoMember(19)] public ResultCode result;
		[ProtoMember(20)] public List<Hero> reward_hero = new List<Hero>();
		[ProtoMember(21)] public List<Item> reward_item = new List<Item>();
		[ProtoMember(22)] public int super_boss_index;
		[ProtoMember(23)] public List<TreasureBoxReward> treasureBoxReward = new List<TreasureBoxReward>();
	}
}
