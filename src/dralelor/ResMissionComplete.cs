using ProtoBuf;

namespace dralelor {
	// Response message RES_MISSION_COMPLETE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResMissionComplete {
		[ProtoMember(1)] public int result;
	}
}
