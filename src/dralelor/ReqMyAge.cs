using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqMyAge {
		[ProtoMember(1)] public eMyAgeType type;
	}
}
