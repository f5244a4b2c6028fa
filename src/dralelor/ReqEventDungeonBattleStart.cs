using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_BATTLE_START; the server answers with ResEventDungeonBattleStart.
	[ProtoContract]
	public class ReqEventDungeonBattleStart {
		[ProtoMember(1)] public int monster_block_no;
		[ProtoMember(2)] public long time;
	}
}
