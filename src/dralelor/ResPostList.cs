using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_POST_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPostList {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public List<Post> post = new List<Post>();
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int total_count;
	}
}
