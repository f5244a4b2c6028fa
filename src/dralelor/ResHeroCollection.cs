using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResHeroCollection {
		[ProtoMember(1)] public string collection;
	}
}
