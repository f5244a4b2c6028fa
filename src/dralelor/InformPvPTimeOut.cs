using ProtoBuf;

namespace dralelor {
	// Message the server sends unasked (INFORM_PVP_TIMEOUT).
	[ProtoContract]
	public class InformPvPTimeOut {
		[ProtoMember(1)] public int temp;
	}
}
