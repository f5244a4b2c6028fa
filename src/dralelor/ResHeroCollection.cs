using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_COLLECTION, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroCollection {
		[ProtoMember(1)] public string collection;
	}
}
