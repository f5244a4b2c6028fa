using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUMMON_HELPER; the server answers with ResSummonHelper.
	[ProtoContract]
	public class ReqSummonHelper {
	}
}
