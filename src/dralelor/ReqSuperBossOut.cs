using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_OUT; the server answers with ResSuperBossOut.
	[ProtoContract]
	public class ReqSuperBossOut {
	}
}
