using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_SEND_GIFT_LIST_FOR_KAKAO; the server answers with ResFriendSendGiftListForKakao.
	[ProtoContract]
	public class ReqFriendSendGiftListForKakao {
		[ProtoMember(1)] public int temp;
	}
}
