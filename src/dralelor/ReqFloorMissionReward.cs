using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FLOOR_MISSION_REWARD; the server answers with ResFloorMissionReward.
	[ProtoContract]
	public class ReqFloorMissionReward {
		[ProtoMember(1)] public int index;
	}
}
