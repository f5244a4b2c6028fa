using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHANGE_FORMATION; the server answers with ResChangeFormation.
	[ProtoContract]
	public class ReqChangeFormation {
		[ProtoMember(1)] public ePartyFormation formation;
		[ProtoMember(2)] public long hero_sn;
		[ProtoMember(3)] public eTowerType type;
	}
}
