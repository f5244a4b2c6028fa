using ProtoBuf;

namespace dralelor {
	// Response message RES_SUPER_BOSS_MONSTER_STATUS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSuperBossMonsterStatus {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public ResultCode result;
	}
}
