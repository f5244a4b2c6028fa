using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FLOOR_MISSION_LIST; the server answers with ResFloorMissionList.
	[ProtoContract]
	public class ReqFloorMissionList {
	}
}
