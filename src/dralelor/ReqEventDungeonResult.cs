using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_RESULT; the server answers with ResEventDungeonResult.
	[ProtoContract]
	public class ReqEventDungeonResult {
		[ProtoMember(1)] public List<int> treasure_box = new List<int>();
	}
}
