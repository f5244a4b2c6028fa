using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendSendGiftForKakao {
		[ProtoMember(1)] public string user_id;
	}
}
