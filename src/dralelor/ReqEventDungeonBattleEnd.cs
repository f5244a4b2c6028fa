using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_BATTLE_END; the server answers with ResEventDungeonBattleEnd.
	[ProtoContract]
	public class ReqEventDungeonBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
