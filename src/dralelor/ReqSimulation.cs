using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SIMULATION; the server answers with ResSimulation.
	[ProtoContract]
	public class ReqSimulation {
		[ProtoMember(1)] public int floor;
		[ProtoMember(2)] public bool is_premium;
		[ProtoMember(3)] public global::eTowerType tower_type;
	}
}
