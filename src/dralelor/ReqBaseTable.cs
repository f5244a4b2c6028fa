using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_BASE_TABLE; the server answers with ResBaseTable.
	[ProtoContract]
	public class ReqBaseTable {
		[ProtoMember(1)] public eBaseTableType type;
	}
}
