using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendSendGiftListForKakao {
		[ProtoMember(1)] public int temp;
	}
}
