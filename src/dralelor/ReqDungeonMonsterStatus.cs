using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_MONSTER_STATUS; the server answers with ResDungeonMonsterStatus.
	[ProtoContract]
	public class ReqDungeonMonsterStatus {
		[ProtoMember(1)] public List<BattleStateSimple> state = new List<BattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
