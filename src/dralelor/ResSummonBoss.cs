using ProtoBuf;

namespace dralelor {
	// Response message RES_SUMMON_BOSS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSummonBoss {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public BossFloor floor;
		[ProtoMember(2)] public ResultCode result;
	}
}
