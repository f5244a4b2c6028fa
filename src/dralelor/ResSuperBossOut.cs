using ProtoBuf;

namespace dralelor {
	// Response message RES_SUPER_BOSS_OUT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSuperBossOut {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
