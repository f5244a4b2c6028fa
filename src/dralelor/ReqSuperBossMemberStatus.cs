using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_MEMBER_STATUS; the server answers with ResSuperBossMemberStatus.
	[ProtoContract]
	public class ReqSuperBossMemberStatus {
		[ProtoMember(1)] public List<BattleStateSimple> state = new List<BattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
