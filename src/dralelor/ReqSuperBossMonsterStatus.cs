using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_MONSTER_STATUS; the server answers with ResSuperBossMonsterStatus.
	[ProtoContract]
	public class ReqSuperBossMonsterStatus {
		[ProtoMember(1)] public List<BattleStateSimple> state = new List<BattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
