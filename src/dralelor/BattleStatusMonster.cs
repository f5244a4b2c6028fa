using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class BattleStatusMonster {
		[ProtoMember(1)] public int sn;
		[ProtoMember(2)] public Stat stat;
	}
}
