/*
 * Decodes the outcome of a super boss battle: the win flag and clear time, current and gained
 * totals, post_hero_count, and the rewarded heroes, items and reward groups.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_SUPER_BOSS_BATTLE_RESULT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSuperBossBattleResult {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public int clear_time;
		/// <summary>
		/// currentElement, currentMaterial and the enchant stone lists are repeated ints.
		/// protobuf-net appends decoded values to these pre-made lists, so each one is empty, never
		/// null, when its field is absent.
		/// </summary>
		[ProtoMember(2)] public List<int> currentElement = new List<int>();
		[ProtoMember(3)] public List<int> currentMaterial = new List<int>();
		[ProtoMember(4)] public int current_cp;
		[ProtoMember(5)] public List<int> current_enchant_stone = new List<int>();
		[ProtoMember(6)] public int gain_cp;
		[ProtoMember(7)] public List<int> gain_enchant_stone = new List<int>();
		[ProtoMember(8)] public bool is_win;
		[ProtoMember(9)] public int post_hero_count;
		[ProtoMember(10)] public ResultCode result;
		[ProtoMember(11)] public List<Hero> reward_hero = new List<Hero>();
		[ProtoMember(12)] public List<Item> reward_item = new List<Item>();
		/// <summary>
		/// Each SuperBossReward holds its own Reward list, so rewards nests one list inside
		/// another.
		/// </summary>
		[ProtoMember(13)] public List<SuperBossReward> rewards = new List<SuperBossReward>();
	}
}
