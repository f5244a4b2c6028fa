using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_POST_TAKE_GROUP; the server answers with ResPostTakeGroup.
	[ProtoContract]
	public class ReqPostTakeGroup {
		[ProtoMember(1)] public List<long> post_sn = new List<long>();
	}
}
