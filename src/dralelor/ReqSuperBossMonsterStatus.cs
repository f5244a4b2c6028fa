using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSuperBossMonsterStatus {
		[ProtoMember(1)] public List<BattleStateSimple> state = new List<BattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
