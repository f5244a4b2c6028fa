using ProtoBuf;

namespace dralelor {
	// Response message RES_GIANT_BOSS_BATTLE_RESULT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResGiantBossBattleResult {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public bool is_win;
		[ProtoMember(2)] public int phase;
		[ProtoMember(3)] public ResultCode result;
	}
}
