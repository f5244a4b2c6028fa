using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_MY_HERO_STATUS; the server answers with ResPvPMyHeroStatus.
	[ProtoContract]
	public class ReqPvPMyHeroStatus {
		[ProtoMember(1)] public List<PvPBattleStateSimple> state = new List<PvPBattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
