/*
 * Holds the result of an event dungeon run, with protobuf-net filling each of its 28 fields from
 * the matching tag number. Every list is preset empty, so an omitted list never decodes as null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_RESULT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonResult {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int bit_mission;
		[ProtoMember(2)] public int clear_floor;
		[ProtoMember(3)] public int clear_floor_count;
		[ProtoMember(4)] public int clear_time;
		[ProtoMember(5)] public List<int> currentElement = new List<int>();
		[ProtoMember(6)] public int currentGold;
		[ProtoMember(7)] public int currentUserExp;
		[ProtoMember(8)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(9)] public int current_pt;
		[ProtoMember(10)] public long event_sn;
		[ProtoMember(11)] public int gainCash;
		[ProtoMember(12)] public int gainGold;
		[ProtoMember(13)] public int gainUserExp;
		[ProtoMember(14)] public int gain_pt;
		[ProtoMember(15)] public long giant_boss_expire_time;
		/// <summary>
		/// The three hp fields are separate tags, 16 to 18, rather than a list, so each one is 0
		/// when the reply leaves it out.
		/// </summary>
		[ProtoMember(16)] public int giant_boss_hp1;
		[ProtoMember(17)] public int giant_boss_hp2;
		[ProtoMember(18)] public int giant_boss_hp3;
		[ProtoMember(19)] public int giant_boss_index;
		[ProtoMember(20)] public int giant_boss_level;
		[ProtoMember(21)] public List<HeroSimpleExp> hero_exp = new List<HeroSimpleExp>();
		[ProtoMember(22)] public bool is_all_clear_monster;
		[ProtoMember(23)] public bool is_new_giant_boss;
		[ProtoMember(24)] public int post_hero_count;
		/// <summary>
		/// result is tag 25. A missing value reads as OK, the only code declared.
		/// </summary>
		[ProtoMember(25)] public ResultCode result;
		[ProtoMember(26)] public List<Hero> reward_hero = new List<Hero>();
		[ProtoMember(27)] public List<Item> reward_item = new List<Item>();
		[ProtoMember(28)] public List<TreasureBoxReward> treasureBoxReward = new List<TreasureBoxReward>();
	}
}
