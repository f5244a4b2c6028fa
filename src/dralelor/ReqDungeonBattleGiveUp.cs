using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BATTLE_GIVEUP; the server answers with ResDungeonBattleGiveUp.
	[ProtoContract]
	public class ReqDungeonBattleGiveUp {
	}
}
