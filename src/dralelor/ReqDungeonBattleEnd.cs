using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BATTLE_END; the server answers with ResDungeonBattleEnd.
	[ProtoContract]
	public class ReqDungeonBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
