using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_MISSION_COMPLETE; the server answers with ResMissionComplete.
	[ProtoContract]
	public class ReqMissionComplete {
		[ProtoMember(1)] public int bit_flag;
		[ProtoMember(2)] public int floor;
	}
}
