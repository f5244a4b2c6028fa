/*
 * Holds the event dungeon entry response. Its fields largely mirror ResDungeonFloorInNew but sit
 * under different tag numbers, so bytes meant for one class will not fill the other correctly.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_IN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonIn {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<int> critical_table = new List<int>();
		[ProtoMember(2)] public int current_dp;
		[ProtoMember(3)] public int daily_spend_dp;
		[ProtoMember(4)] public long event_sn;
		[ProtoMember(5)] public int floor;
		[ProtoMember(6)] public eMapDirection map_direction;
		[ProtoMember(7)] public int map_id;
		/// <summary>
		/// monster starts empty, so a reply with no monster blocks gives an empty list.
		/// </summary>
		[ProtoMember(8)] public List<MonsterBlock> monster = new List<MonsterBlock>();
		[ProtoMember(9)] public ResultCode result;
		[ProtoMember(10)] public int spend_dp;
		[ProtoMember(11)] public List<TreasureBoxReward> treasure_box = new List<TreasureBoxReward>();
	}
}
