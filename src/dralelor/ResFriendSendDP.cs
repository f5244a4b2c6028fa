using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_SEND_DP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendSendDP {
		public enum ResultCode {
			SUCCESS = 0,
			ALREADY_RECV = 1,
			ERROR = 2,
			FRIEND_NOT_FOUND = 3,
			NOT_FOUND_FRIEND = 4,
			MAX_CALLED = 5,
		}

		[ProtoMember(1)] public int friend_sn;
		[ProtoMember(2)] public long lastest_dp_send_time;
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public int send_dp_count;
	}
}
