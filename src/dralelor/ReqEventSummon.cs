using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_SUMMON; the server answers with ResEventSummon.
	[ProtoContract]
	public class ReqEventSummon {
		[ProtoMember(1)] public int button_seq;
		[ProtoMember(2)] public long event_summon_sn;
	}
}
