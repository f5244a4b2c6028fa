using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_BATTLE_START; the server answers with ResSuperBossBattleStart.
	[ProtoContract]
	public class ReqSuperBossBattleStart {
		[ProtoMember(1)] public bool is_use_cash;
		[ProtoMember(2)] public long time;
	}
}
