using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_SEND_GIFT_LIST_FOR_KAKAO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendSendGiftListForKakao {
		[ProtoMember(1)] public List<FriendInfoForKakao> list = new List<FriendInfoForKakao>();
	}
}
