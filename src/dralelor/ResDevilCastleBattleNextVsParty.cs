using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_BATTLE_NEXT_VS_PARTY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleBattleNextVsParty {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
		}

		[ProtoMember(1)] public bool is_end;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public List<PvPMatchingSimple> vs_heros = new List<PvPMatchingSimple>();
	}
}
