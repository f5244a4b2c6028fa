using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_VS_LOG; the server answers with ResPvPVSLog.
	[ProtoContract]
	public class ReqPvPVSLog {
	}
}
