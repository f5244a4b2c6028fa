using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_START; the server answers with ResPvPStart.
	[ProtoContract]
	public class ReqPvPStart {
		[ProtoMember(1)] public long time;
	}
}
