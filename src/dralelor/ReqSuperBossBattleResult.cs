using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSuperBossBattleResult {
		[ProtoMember(1)] public int boss_hp;
		[ProtoMember(2)] public bool is_win;
	}
}
