using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonGiantBossIn {
		[ProtoMember(1)] public eEventDungeonGiantBossInBPSeq bp_seq;
		[ProtoMember(2)] public int event_sn;
	}
}
