/*
 * Holds the dungeon floor list. protobuf-net fills fields by tag, and floor starts empty, so
 * callers can iterate it even when no floors arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DUNGEON_FLOOR_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDungeonFloorList {
		public enum ResultCode {
			RESULT_OK = 0,
		}

		[ProtoMember(1)] public int elite_max_floor;
		[ProtoMember(2)] public List<Floor> floor = new List<Floor>();
		[ProtoMember(3)] public int lastest_floor;
		[ProtoMember(4)] public int max_floor;
		[ProtoMember(5)] public ResultCode result;
		[ProtoMember(6)] public int tower_area_type;
		[ProtoMember(7)] public eTowerType tower_type;
		[ProtoMember(8)] public int week;
	}
}
