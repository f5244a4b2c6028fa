using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_DEVIL_CASTLE_LEVELUP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResDevilCastleLevelUp {
		public enum ResultCode {
			OK = 0,
			Unknown = 1,
			NotExistTable = 2,
			NotEnoughGold = 3,
			MaxLevelUp = 4,
		}

		[ProtoMember(1)] public ResultCode result;
		[ProtoMember(2)] public List<int> current_element = new List<int>();
		[ProtoMember(3)] public int current_gold;
		[ProtoMember(4)] public int level;
	}
}
