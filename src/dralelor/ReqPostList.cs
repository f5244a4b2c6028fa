using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPostList {
		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public long post_sn;
	}
}
