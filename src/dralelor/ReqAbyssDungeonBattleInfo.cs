using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ABYSS_DUNGEON_BATTLE_INFO; the server answers with ResAbyssDungeonBattleInfo.
	[ProtoContract]
	public class ReqAbyssDungeonBattleInfo {
		[ProtoMember(1)] public int temp;
	}
}
