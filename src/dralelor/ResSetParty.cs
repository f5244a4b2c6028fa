using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResSetParty {
		[ProtoMember(1)] public List<BattleStatusHero> info = new List<BattleStatusHero>();
		[ProtoMember(2)] public int result;
	}
}
