using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqBaseTable {
		[ProtoMember(1)] public eBaseTableType type;
	}
}
