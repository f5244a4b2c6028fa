using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResBaseTable {
		public enum ID {
			SUB_PROTOCOL_ID = 0,
		}

		public enum ResultCode {
			SUCCESS = 0,
			ERROR_UNKNOWN = 1,
			ERROR_INVALID_TABLE_TYPE = 2,
		}

		[ProtoMember(1)] public string data;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public eTableType type;
	}
}
