/*
 * A numbered party (seq) whose list pairs each hero sn with an ePartyFormation value.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class DevilCastleParty {
		[ProtoMember(1)] public List<HeroSimpleParty> party = new List<HeroSimpleParty>();
		[ProtoMember(2)] public int seq;
	}
}
