using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPostTakeGroup {
		[ProtoMember(1)] public List<int> post_sn = new List<int>();
	}
}
