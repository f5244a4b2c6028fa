using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_BATTLE_RESULT; the server answers with ResSuperBossBattleResult.
	[ProtoContract]
	public class ReqSuperBossBattleResult {
		[ProtoMember(1)] public int boss_hp;
		[ProtoMember(2)] public bool is_win;
	}
}
