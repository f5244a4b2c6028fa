using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqUserSignOutForKakao {
		[ProtoMember(1)] public int temp;
	}
}
