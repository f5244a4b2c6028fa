using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_POST_LIST; the server answers with ResPostList.
	[ProtoContract]
	public class ReqPostList {
		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public long post_sn;
	}
}
