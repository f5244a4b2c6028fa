using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResPlugLogin {
		[ProtoMember(1)] public int result;
	}
}
