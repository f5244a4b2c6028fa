using ProtoBuf;

namespace dralelor {
	// Request message of the game protocol.
	[ProtoContract]
	public class ReqEventSummonForStepUp {
		[ProtoMember(1)] public long event_summon_sn;
	}
}
