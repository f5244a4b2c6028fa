using ProtoBuf;

namespace dralelor {
	// Response message RES_QUEST_REWARD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResQuestReward {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
