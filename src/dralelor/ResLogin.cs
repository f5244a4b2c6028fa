using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResLogin {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public List<TableVersion> table_version = new List<TableVersion>();
	}
}
