using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_BATTLE_NEXT_MY_PARTY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleBattleNextMyParty {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
		}

		[ProtoMember(1)] public bool is_end;
		[ProtoMember(2)] public List<PvPMatchingSimple> my_heros = new List<PvPMatchingSimple>();
		[ProtoMember(3)] public ResultCode result;
	}
}
