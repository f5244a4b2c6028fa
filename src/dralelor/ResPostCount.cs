using ProtoBuf;

namespace dralelor {
	// Response message RES_POST_COUNT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPostCount {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public ResultCode result;
	}
}
