/*
 * Rank reward row covering ranks rank_min to rank_max, with a message, an eEventDungeonRankType
 * and two rewards.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventDungeonRankRewardInfo {
		[ProtoMember(1)] public string message;
		[ProtoMember(2)] public int rank_max;
		[ProtoMember(3)] public int rank_min;
		/// <summary>
		/// Each reward is split over three fields sharing a suffix, so reward 1 is reward_type1,
		/// reward_index1 and reward_count1.
		/// </summary>
		[ProtoMember(4)] public int reward_count1;
		[ProtoMember(5)] public int reward_count2;
		[ProtoMember(6)] public int reward_index1;
		[ProtoMember(7)] public int reward_index2;
		[ProtoMember(8)] public int reward_type1;
		[ProtoMember(9)] public int reward_type2;
		[ProtoMember(10)] public eEventDungeonRankType type;
	}
}
