using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_MATCHING_LOBBY, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleMatchingLobby {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public bool is_protect;
		[ProtoMember(3)] public List<DevilCastleVSLogSimple> logs = new List<DevilCastleVSLogSimple>();
	}
}
