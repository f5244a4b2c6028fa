using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_SPEED; the server answers with ResEventDungeonGiantBossBattleSpeed.
	[ProtoContract]
	public class ReqEventDungeonGiantBossBattleSpeed {
		[ProtoMember(1)] public float speed;
	}
}
