using ProtoBuf;

namespace dralelor {
	// Response message RES_ACHIEVE_REWARD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAchieveReward {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
