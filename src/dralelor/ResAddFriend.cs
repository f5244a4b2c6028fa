using ProtoBuf;

namespace dralelor {
	// Response message RES_ADD_FRIEND, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAddFriend {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR = 1,
			TBL_ERR = 2,
			NOT_FOUND_FRIEND = 3,
			ALREADY_FRIEND = 4,
			ALREADY_REQUEST = 5,
			SELF_MAX_FRIEND = 6,
			TARGET_MAX_FRIEND = 7,
			TARGET_NOT_ADD_REQ = 8,
		}

		[ProtoMember(1)] public bool auto_friend;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public FriendUserSimple simple;
	}
}
