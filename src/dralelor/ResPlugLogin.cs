using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_PLUG_LOGIN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPlugLogin {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public List<TableVersion> table_version = new List<TableVersion>();
	}
}
