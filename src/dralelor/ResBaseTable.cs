using ProtoBuf;

namespace dralelor {
	// Response message RES_BASE_TABLE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResBaseTable {
		// Protocol id of this response (RES_BASE_TABLE).
		public enum ID {
			SUB_PROTOCOL_ID = 3,
		}

		public enum ResultCode {
			SUCCESS = 0,
			ERROR_UNKNOWN = 1,
			ERROR_INVALID_TABLE_TYPE = 2,
		}

		[ProtoMember(1)] public byte[] data;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public global::eTableType type;
	}
}
