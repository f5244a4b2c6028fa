using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqQuestRewardGroup {
		[ProtoMember(1)] public List<long> quest_sn = new List<long>();
	}
}
