using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_REJECT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendReject {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR = 1,
			TBL_ERR = 2,
		}

		[ProtoMember(1)] public int friend_user_sn;
		[ProtoMember(2)] public ResultCode result;
	}
}
