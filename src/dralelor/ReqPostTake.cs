using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPostTake {
		[ProtoMember(1)] public int job_index;
		[ProtoMember(2)] public long post_sn;
	}
}
