using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonList {
		[ProtoMember(1)] public long event_sn;
	}
}
