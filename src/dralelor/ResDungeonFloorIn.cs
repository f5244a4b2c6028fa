/*
 * Holds the floor entry response, which protobuf-net fills through the tag numbers. block is
 * preset to an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_FLOOR_IN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonFloorIn {
		public enum ResultCode {
			OK = 0,
			DP_ERROR = 1,
		}

		[ProtoMember(1)] public List<BlockInfo> block = new List<BlockInfo>();
		[ProtoMember(2)] public int camera_x;
		[ProtoMember(3)] public int daily_spend_dp;
		/// <summary>
		/// map_direction is an enum type not declared in this class, and a missing field leaves it
		/// at its zero value.
		/// </summary>
		[ProtoMember(4)] public eMapDirection map_direction;
		[ProtoMember(5)] public int map_id;
		[ProtoMember(6)] public int now_prologue;
		[ProtoMember(7)] public ResultCode result;
	}
}
