using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ABYSS_DUNGEON_BATTLE_START; the server answers with ResAbyssDungeonBattleStart.
	[ProtoContract]
	public class ReqAbyssDungeonBattleStart {
		[ProtoMember(1)] public int temp;
	}
}
