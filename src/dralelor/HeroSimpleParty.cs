using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class HeroSimpleParty {
		[ProtoMember(1)] public ePartyFormation ePartyFormation;
		[ProtoMember(2)] public long sn;
	}
}
