using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GIANT_BOSS_IN; the server answers with ResGiantBossIn.
	[ProtoContract]
	public class ReqGiantBossIn {
	}
}
