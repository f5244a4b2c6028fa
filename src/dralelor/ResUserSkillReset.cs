using ProtoBuf;

namespace dralelor {
	// Response message RES_USER_SKILL_RESET, decoded from the bytes of a response.
	[ProtoContract]
	public class ResUserSkillReset {
		public enum ResultCode {
			OK = 0,
			ERROR_UNKNOWN = 1,
			ERROR_TABLE = 2,
			ERROR_NOT_ENOUGH_GOLD = 3,
		}

		[ProtoMember(1)] public int current_gold;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int spend_gold;
	}
}
