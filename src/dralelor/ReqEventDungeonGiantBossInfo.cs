using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_GIANT_BOSS_INFO; the server answers with ResEventDungeonGiantBossInfo.
	[ProtoContract]
	public class ReqEventDungeonGiantBossInfo {
		[ProtoMember(1)] public long event_sn;
	}
}
