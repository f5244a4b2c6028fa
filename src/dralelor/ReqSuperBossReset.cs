using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_RESET; the server answers with ResSuperBossReset.
	[ProtoContract]
	public class ReqSuperBossReset {
		[ProtoMember(1)] public int table_index;
	}
}
