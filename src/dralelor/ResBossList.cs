using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_BOSS_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResBossList {
		public enum ResultCode {
			SUCCESS = 0,
			UNKNOWN = 1,
			ERROR = 2,
		}

		[ProtoMember(1)] public int current_boss_key;
		[ProtoMember(2)] public List<BossFloor> floor = new List<BossFloor>();
		[ProtoMember(3)] public ResultCode result;
	}
}
