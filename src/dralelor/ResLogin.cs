using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_LOGIN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResLogin {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public List<TableVersion> table_version = new List<TableVersion>();
	}
}
