using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_MISSION_REWARD; the server answers with ResEventDungeonMissionReward.
	[ProtoContract]
	public class ReqEventDungeonMissionReward {
		[ProtoMember(1)] public long event_sn;
		[ProtoMember(2)] public int floor;
	}
}
