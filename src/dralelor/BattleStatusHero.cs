using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class BattleStatusHero {
		[ProtoMember(1)] public long sn;
		[ProtoMember(2)] public Stat stat;
	}
}
