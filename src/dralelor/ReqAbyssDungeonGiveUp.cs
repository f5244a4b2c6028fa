using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ABYSS_DUNGEON_GIVE_UP; the server answers with ResAbyssDungeonGiveUp.
	[ProtoContract]
	public class ReqAbyssDungeonGiveUp {
	}
}
