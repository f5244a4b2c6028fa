using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ABYSS_DUNGEON_BATTLE_END; the server answers with ResAbyssDungeonBattleEnd.
	[ProtoContract]
	public class ReqAbyssDungeonBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
