using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_SUMMON_INFO; the server answers with ResEventSummonInfo.
	[ProtoContract]
	public class ReqEventSummonInfo {
	}
}
