using ProtoBuf;

namespace dralelor {
	// Request message of the game protocol.
	[ProtoContract]
	public class ReqReflashCoupon {
		[ProtoMember(1)] public int temp;
	}
}
