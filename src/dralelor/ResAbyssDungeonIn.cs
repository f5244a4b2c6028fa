using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ABYSS_DUNGEON_IN, decoded from the bytes of a response.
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
