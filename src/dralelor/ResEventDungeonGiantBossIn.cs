using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_DUNGEON_GIANT_BOSS_IN, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventDungeonGiantBossIn {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<int> critical_table = new List<int>();
		[ProtoMember(2)] public List<Monster> monster = new List<Monster>();
		[ProtoMember(3)] public int phase;
		[ProtoMember(4)] public ResultCode result;
	}
}
