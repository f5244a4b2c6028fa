using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_BOSS_LIST; the server answers with ResBossList.
	[ProtoContract]
	public class ReqBossList {
	}
}
