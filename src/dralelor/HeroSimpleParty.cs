using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class HeroSimpleParty {
		[ProtoMember(1)] public ePartyFormation ePartyFormation;
		[ProtoMember(2)] public long sn;
	}
}
