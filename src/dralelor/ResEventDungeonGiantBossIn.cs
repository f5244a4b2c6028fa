using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResEventDungeonGiantBossIn {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<int> critical_table = new List<int>();
		[ProtoMember(2)] public int monster;
		[ProtoMember(3)] public int phase;
		[ProtoMember(4)] public ResultCode result;
	}
}
