using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ACHIEVE_REWARD_GROUP; the server answers with ResAchieveRewardGroup.
	[ProtoContract]
	public class ReqAchieveRewardGroup {
		[ProtoMember(1)] public List<long> achieve_sn = new List<long>();
	}
}
