using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUMMON_BOSS; the server answers with ResSummonBoss.
	[ProtoContract]
	public class ReqSummonBoss {
	}
}
