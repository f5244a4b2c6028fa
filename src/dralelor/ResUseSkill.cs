using ProtoBuf;

namespace dralelor {
	// Response message RES_USE_SKILL, decoded from the bytes of a response.
	[ProtoContract]
	public class ResUseSkill {
		public enum ResultCode {
			TABLE_ERROR = 1,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
