using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_VS_HERO_STATUS; the server answers with ResPvPVSHeroStatus.
	[ProtoContract]
	public class ReqPvPVSHeroStatus {
		[ProtoMember(1)] public List<PvPBattleStateSimple> state = new List<PvPBattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
