using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResUserInfo {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public User user;
	}
}
