using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonMissionReward {
		[ProtoMember(1)] public long event_sn;
		[ProtoMember(2)] public int floor;
	}
}
