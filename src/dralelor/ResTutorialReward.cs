using ProtoBuf;

namespace dralelor {
	// Response message RES_TUTORIAL_REWARD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResTutorialReward {
		public enum ResultCode {
			OK = 0,
			WRONG_USER = 1,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public int tutorial_seq;
	}
}
