using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResAbyssDungeonIn {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<int> critical_table = new List<int>();
		[ProtoMember(2)] public List<Monster> monster = new List<Monster>();
		[ProtoMember(3)] public ResultCode result;
	}
}
