using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_MEMBER_STATUS; the server answers with ResDungeonMemberStatus.
	[ProtoContract]
	public class ReqDungeonMemberStatus {
		[ProtoMember(1)] public List<BattleStateSimple> state = new List<BattleStateSimple>();
		[ProtoMember(2)] public long time;
	}
}
