using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DAILY_RESET; the server answers with ResDailyReset.
	[ProtoContract]
	public class ReqDailyReset {
	}
}
