using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFloorMissionReward {
		[ProtoMember(1)] public int index;
	}
}
