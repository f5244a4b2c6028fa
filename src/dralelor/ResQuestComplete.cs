using ProtoBuf;

namespace dralelor {
	// Response message RES_QUEST_COMPLETE, decoded from the bytes of a response.
	[ProtoContract]
	public class ResQuestComplete {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
		}

		[ProtoMember(1)] public int quest_seq;
		[ProtoMember(2)] public long quest_sn;
		[ProtoMember(3)] public ResultCode result;
	}
}
