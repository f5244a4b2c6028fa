using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventUserInfo {
		[ProtoMember(1)] public long event_sn;
	}
}
