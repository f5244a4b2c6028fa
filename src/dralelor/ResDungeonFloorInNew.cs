/*
 * Holds the response for entering a floor in its newer form, with protobuf-net matching each field
 * to its tag number.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_FLOOR_IN_NEW, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonFloorInNew {
		public enum ResultCode {
			OK = 0,
		}

		/// <summary>
		/// Unlike the list fields, assist_hero has no initializer, so it is null when the response
		/// carries no such field.
		/// </summary>
		[ProtoMember(1)] public Hero assist_hero;
		[ProtoMember(2)] public List<int> critical_table = new List<int>();
		[ProtoMember(3)] public int current_dp;
		[ProtoMember(4)] public int daily_spend_dp;
		[ProtoMember(5)] public int floor;
		[ProtoMember(6)] public eMapDirection map_direction;
		[ProtoMember(7)] public int map_id;
		[ProtoMember(8)] public List<MonsterBlock> monster = new List<MonsterBlock>();
		[ProtoMember(9)] public int now_prologue;
		[ProtoMember(10)] public ResultCode result;
		[ProtoMember(11)] public int spend_dp;
		[ProtoMember(12)] public List<TreasureBoxReward> treasure_box = new List<TreasureBoxReward>();
		[ProtoMember(13)] public eTowerType type;
	}
}
