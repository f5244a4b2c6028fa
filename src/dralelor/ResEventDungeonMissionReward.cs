/*
 * Holds the reward for an event dungeon mission, and protobuf-net fills each field by its tag. Its
 * sixteen fields share names, types and tag numbers with ResFloorMissionReward, so the same bytes
 * fill either class alike; only the ResultCode names differ.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_MISSION_REWARD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonMissionReward {
		/// <summary>
		/// A missing result field keeps 0, which reads as SUCCESS.
		/// </summary>
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
			FAIL_NOT_FOUND_DATA = 2,
			FAIL_NOT_COMPLETE_MISSION = 3,
			FAIL_ALREADY_RECEIVED_REWARD = 4,
		}

		[ProtoMember(1)] public int currentCash;
		[ProtoMember(2)] public List<int> currentElement = new List<int>();
		[ProtoMember(3)] public int currentGold;
		[ProtoMember(4)] public List<int> currentMaterial = new List<int>();
		[ProtoMember(5)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(6)] public int gainCash;
		[ProtoMember(7)] public List<int> gainElement = new List<int>();
		[ProtoMember(8)] public int gainGold;
		[ProtoMember(9)] public List<int> gainMaterial = new List<int>();
		[ProtoMember(10)] public List<int> gain_enchant_stone = new List<int>();
		[ProtoMember(11)] public List<Hero> hero = new List<Hero>();
		[ProtoMember(12)] public int post_hero_count;
		[ProtoMember(13)] public int post_item_count;
		[ProtoMember(14)] public int post_summon_stone_count;
		[ProtoMember(15)] public ResultCode result;
		[ProtoMember(16)] public List<Item> reward_item = new List<Item>();
	}
}
