using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_IN; the server answers with ResSuperBossIn.
	[ProtoContract]
	public class ReqSuperBossIn {
		[ProtoMember(1)] public bool is_use_cash;
		[ProtoMember(2)] public int super_boss_index;
	}
}
