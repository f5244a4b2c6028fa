using ProtoBuf;

namespace dralelor {
	// Response message RES_DP_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDpUp {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int add_dp;
		[ProtoMember(2)] public int current_dp;
		[ProtoMember(3)] public long dp_up_time;
		[ProtoMember(4)] public ResultCode result;
	}
}
