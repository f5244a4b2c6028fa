using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSuperBossIn {
		[ProtoMember(1)] public bool is_use_cash;
		[ProtoMember(2)] public int super_boss_index;
	}
}
