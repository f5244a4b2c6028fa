using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqReflashCoupon {
		[ProtoMember(1)] public int temp;
	}
}
