using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_MATCHING, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleMatching {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			NotFound = 3,
			NotEnoughResource = 4,
			AlreadyAttacked = 5,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public List<int> critical_table = new List<int>();
		[ProtoMember(3)] public List<PvPMatchingSimple> my_heros = new List<PvPMatchingSimple>();
		[ProtoMember(4)] public List<PvPMatchingSimple> vs_heros = new List<PvPMatchingSimple>();
		[ProtoMember(5)] public int vs_info;
	}
}
