using ProtoBuf;

namespace dralelor {
	// Response message RES_RECHARGE_DP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResRechargeDP {
		public enum ResultCode {
			SUCCESS = 0,
			UNKNOWN = 1,
			DATABASE_ERROR = 2,
			NOT_SAVE_DP = 3,
			ALREADY_MAX_DP = 4,
		}

		[ProtoMember(1)] public int current_dp;
		[ProtoMember(2)] public int current_save_dp;
		[ProtoMember(3)] public ResultCode result;
	}
}
