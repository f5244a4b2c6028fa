using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ABYSS_DUNGEON_RESULT; the server answers with ResAbyssDungeonResult.
	[ProtoContract]
	public class ReqAbyssDungeonResult {
	}
}
