using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_BATTLE_SPEED; the server answers with ResEventDungeonBattleSpeed.
	[ProtoContract]
	public class ReqEventDungeonBattleSpeed {
		[ProtoMember(1)] public float speed;
	}
}
