using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_FLOOR_OUT; the server answers with ResDungeonFloorOut.
	[ProtoContract]
	public class ReqDungeonFloorOut {
	}
}
