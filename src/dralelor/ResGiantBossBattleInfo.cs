using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_GIANT_BOSS_BATTLE_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResGiantBossBattleInfo {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<Monster> monster = new List<Monster>();
		[ProtoMember(2)] public int phase;
		[ProtoMember(3)] public ResultCode result;
	}
}
