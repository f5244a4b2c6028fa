using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventSummon {
		[ProtoMember(1)] public int button_seq;
		[ProtoMember(2)] public long event_summon_sn;
	}
}
