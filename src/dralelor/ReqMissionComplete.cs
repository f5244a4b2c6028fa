using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqMissionComplete {
		[ProtoMember(1)] public int bit_flag;
		[ProtoMember(2)] public int floor;
	}
}
