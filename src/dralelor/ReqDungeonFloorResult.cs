using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonFloorResult {
		[ProtoMember(1)] public List<int> treasure_box = new List<int>();
	}
}
