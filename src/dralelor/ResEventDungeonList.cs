/*
 * Holds the event dungeon list, which protobuf-net fills through the tag numbers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonList {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
			FAIL_NOT_FOUND_DATA = 2,
			FAIL_NOT_COMPLETE_MISSION = 3,
			FAIL_ALREADY_RECEIVED_REWARD = 4,
		}

		[ProtoMember(1)] public List<EventDungeonInfo> dungeon_list = new List<EventDungeonInfo>();
		[ProtoMember(2)] public long event_sn;
		/// <summary>
		/// giant_boss_info has no initializer and stays null when absent, while dungeon_list and
		/// npc_list start empty.
		/// </summary>
		[ProtoMember(3)] public EventDungeonGiantBossInfo giant_boss_info;
		[ProtoMember(4)] public List<EventDungeonNpcInfo> npc_list = new List<EventDungeonNpcInfo>();
		[ProtoMember(5)] public ResultCode result;
	}
}
