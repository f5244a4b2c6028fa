using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_QUEST_REWARD_GROUP; the server answers with ResQuestRewardGroup.
	[ProtoContract]
	public class ReqQuestRewardGroup {
		[ProtoMember(1)] public List<long> quest_sn = new List<long>();
	}
}
