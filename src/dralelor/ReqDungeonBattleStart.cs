using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_BATTLE_START; the server answers with ResDungeonBattleStart.
	[ProtoContract]
	public class ReqDungeonBattleStart {
		[ProtoMember(1)] public int monster_block_no;
		[ProtoMember(2)] public long time;
	}
}
