using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class RankDataSimple {
		[ProtoMember(1)] public string nick;
		[ProtoMember(2)] public int score;
	}
}
