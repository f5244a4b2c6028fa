using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChangeFormation {
		[ProtoMember(1)] public ePartyFormation formation;
		[ProtoMember(2)] public long hero_sn;
		[ProtoMember(3)] public eTowerType type;
	}
}
