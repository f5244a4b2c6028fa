using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_SEND_GIFT_FOR_KAKAO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendSendGiftForKakao {
		[ProtoMember(1)] public FriendInfoForKakao info;
	}
}
