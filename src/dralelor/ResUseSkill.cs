using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResUseSkill {
		public enum ResultCode {
			TABLE_ERROR = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
