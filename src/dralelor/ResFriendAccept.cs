using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_ACCEPT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendAccept {
		public enum ResultCode {
			SUCCESS = 0,
			TARGET_MAX_FRIEND = 1,
			ERROR = 2,
			TBL_ERR = 3,
			SELF_MAX_FRIEND = 4,
		}

		[ProtoMember(1)] public FriendUserSimple friend;
		[ProtoMember(2)] public ResultCode result;
	}
}
