/*
 * Holds the giant boss battle result, which protobuf-net fills by tag number. All five list fields
 * are preset empty, so absent ones decode as empty lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_RESULT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonGiantBossBattleResult {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<int> currentElement = new List<int>();
		[ProtoMember(2)] public int currentGold;
		[ProtoMember(3)] public List<int> current_enchant_stone = new List<int>();
		/// <summary>
		/// event_sn is a long, so it holds values beyond the int range.
		/// </summary>
		[ProtoMember(4)] public long event_sn;
		[ProtoMember(5)] public int gainGold;
		[ProtoMember(6)] public int gainUserExp;
		[ProtoMember(7)] public int giant_boss_clear_count;
		[ProtoMember(8)] public bool is_win;
		[ProtoMember(9)] public int phase;
		[ProtoMember(10)] public int post_hero_count;
		[ProtoMember(11)] public ResultCode result;
		[ProtoMember(12)] public List<Hero> reward_hero = new List<Hero>();
		[ProtoMember(13)] public List<Item> reward_item = new List<Item>();
		[ProtoMember(14)] public List<TreasureBoxReward> treasureBoxReward = new List<TreasureBoxReward>();
	}
}
