using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPvPStart {
		[ProtoMember(1)] public long time;
	}
}
