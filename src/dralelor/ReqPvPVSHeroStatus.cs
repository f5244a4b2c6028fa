using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPvPVSHeroStatus {
		[ProtoMember(1)] public List<PvPBattleStateSimple> state = new List<PvPBattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
