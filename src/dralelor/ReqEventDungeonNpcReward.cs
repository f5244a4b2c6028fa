using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_NPC_REWARD; the server answers with ResEventDungeonNpcReward.
	[ProtoContract]
	public class ReqEventDungeonNpcReward {
		[ProtoMember(1)] public long event_dungeon_npc_sn;
		[ProtoMember(2)] public long event_sn;
	}
}
