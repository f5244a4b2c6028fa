using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BATTLE_PAUSE; the server answers with ResDungeonBattlePause.
	[ProtoContract]
	public class ReqDungeonBattlePause {
	}
}
