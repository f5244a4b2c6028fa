using ProtoBuf;

namespace dralelor {
	// Response message RES_USER_SKILL_ADD, decoded from the bytes of a response.
	[ProtoContract]
	public class ResUserSkillAdd {
		public enum ResultCode {
			OK = 0,
			ERROR_UNKNOWN = 1,
			ERROR_TABLE = 2,
			ERROR_USER_DATA = 3,
			ERROR_SKILL_IS_FULL = 4,
			ERROR_NOT_ENOUGH_HIGH = 5,
			ERROR_NOT_ENOUGH_USP = 6,
		}

		[ProtoMember(1)] public int code;
		[ProtoMember(2)] public int count;
		[ProtoMember(3)] public int current_usp;
		[ProtoMember(4)] public ResultCode result;
	}
}
