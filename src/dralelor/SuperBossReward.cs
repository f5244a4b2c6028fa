using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class SuperBossReward {
		[ProtoMember(1)] public List<Reward> reward = new List<Reward>();
	}
}
