using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BATTLE_SPEED; the server answers with ResDungeonBattleSpeed.
	[ProtoContract]
	public class ReqDungeonBattleSpeed {
		[ProtoMember(1)] public float speed;
		[ProtoMember(2)] public eTowerType type;
	}
}
