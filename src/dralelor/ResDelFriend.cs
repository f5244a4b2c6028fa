using ProtoBuf;

namespace dralelor {
	// Response message RES_DEL_FRIEND, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDelFriend {
		public enum ResultCode {
			SUCCESS = 0,
			ERROR = 1,
			TBL_ERR = 2,
			NOT_FOUND_FRIEND = 3,
			MAX_CALLED = 4,
		}

		[ProtoMember(1)] public int delete_friend_count;
		[ProtoMember(2)] public int friend_sn;
		[ProtoMember(3)] public ResultCode result;
	}
}
