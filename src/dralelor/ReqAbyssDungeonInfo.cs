using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ABYSS_DUNGEON_INFO; the server answers with ResAbyssDungeonInfo.
	[ProtoContract]
	public class ReqAbyssDungeonInfo {
	}
}
