using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ABYSS_DUNGEON_BATTLE_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAbyssDungeonBattleInfo {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public List<Monster> monster = new List<Monster>();
		[ProtoMember(2)] public ResultCode result;
	}
}
