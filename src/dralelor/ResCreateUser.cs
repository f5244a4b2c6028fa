using ProtoBuf;

namespace dralelor {
	// Response message RES_CREATE_USER, decoded from the bytes of a response.
	[ProtoContract]
	public class ResCreateUser {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public User user;
	}
}
