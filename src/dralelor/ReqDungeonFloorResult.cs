using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_FLOOR_RESULT; the server answers with ResDungeonFloorResult.
	[ProtoContract]
	public class ReqDungeonFloorResult {
		[ProtoMember(1)] public List<int> treasure_box = new List<int>();
	}
}
