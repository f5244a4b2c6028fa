using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSuperBossBattleStart {
		[ProtoMember(1)] public bool is_use_cash;
		[ProtoMember(2)] public long time;
	}
}
