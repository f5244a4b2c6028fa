using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_POST_TAKE; the server answers with ResPostTake.
	[ProtoContract]
	public class ReqPostTake {
		[ProtoMember(1)] public int job_index;
		[ProtoMember(2)] public long post_sn;
	}
}
