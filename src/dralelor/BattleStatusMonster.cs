using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class BattleStatusMonster {
		[ProtoMember(1)] public int sn;
		[ProtoMember(2)] public Stat stat;
	}
}
