using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_SEND_GIFT_FOR_KAKAO; the server answers with ResFriendSendGiftForKakao.
	[ProtoContract]
	public class ReqFriendSendGiftForKakao {
		[ProtoMember(1)] public string user_id;
	}
}
