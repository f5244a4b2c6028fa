using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonNpcReward {
		[ProtoMember(1)] public long event_dungeon_npc_sn;
		[ProtoMember(2)] public long event_sn;
	}
}
