/*
 * Settings for one floor of an event dungeon: floor number and name, setup index, limits on turns
 * and footprint rate, the dp cost, a completion reward given as type, index and count, and a
 * nested list of further rewards.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventDungeonInfo {
		[ProtoMember(1)] public int dungeon_setup_index;
		[ProtoMember(2)] public int floor;
		[ProtoMember(3)] public int floor_info;
		[ProtoMember(4)] public string floor_name;
		[ProtoMember(5)] public int limit_battle_turn;
		[ProtoMember(6)] public int limit_footprint_rate;
		[ProtoMember(7)] public int need_dp;
		[ProtoMember(8)] public int reward_complete_count;
		[ProtoMember(9)] public int reward_complete_index;
		[ProtoMember(10)] public int reward_complete_type;
		/// <summary>
		/// This list starts empty and protobuf-net appends the entries it reads, so a message
		/// without rewards leaves an empty list rather than null.
		/// </summary>
		[ProtoMember(11)] public List<EventDungeonRewardInfo> rewards = new List<EventDungeonRewardInfo>();
	}
}
