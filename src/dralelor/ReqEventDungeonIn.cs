using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonIn {
		[ProtoMember(1)] public long event_sn;
		[ProtoMember(2)] public int floor;
	}
}
