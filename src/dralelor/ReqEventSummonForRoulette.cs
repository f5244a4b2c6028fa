using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_EVENT_SUMMON_FOR_ROULETTE; the server answers with ResEventSummonForRoulette.
	[ProtoContract]
	public class ReqEventSummonForRoulette {
		[ProtoMember(1)] public int button_seq;
		[ProtoMember(2)] public long event_summon_sn;
	}
}
