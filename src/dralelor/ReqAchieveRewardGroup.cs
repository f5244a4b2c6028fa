using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAchieveRewardGroup {
		[ProtoMember(1)] public List<long> achieve_sn = new List<long>();
	}
}
