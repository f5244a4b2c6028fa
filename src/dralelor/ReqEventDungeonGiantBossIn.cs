using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_DUNGEON_GIANT_BOSS_IN; the server answers with ResEventDungeonGiantBossIn.
	[ProtoContract]
	public class ReqEventDungeonGiantBossIn {
		[ProtoMember(1)] public eEventDungeonGiantBossInBPSeq bp_seq;
		[ProtoMember(2)] public int event_sn;
	}
}
