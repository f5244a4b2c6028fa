using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSimulation {
		[ProtoMember(1)] public int floor;
		[ProtoMember(2)] public bool is_premium;
		[ProtoMember(3)] public eTowerType tower_type;
	}
}
