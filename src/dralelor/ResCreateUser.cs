using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResCreateUser {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public User user;
	}
}
