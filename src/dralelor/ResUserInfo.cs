using ProtoBuf;

namespace dralelor {
	// Response message RES_USER_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResUserInfo {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public User user;
	}
}
