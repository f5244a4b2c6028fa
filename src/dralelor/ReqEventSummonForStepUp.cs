using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventSummonForStepUp {
		[ProtoMember(1)] public long event_summon_sn;
	}
}
