using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSuperBossReset {
		[ProtoMember(1)] public int table_index;
	}
}
