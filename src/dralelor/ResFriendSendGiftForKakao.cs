using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResFriendSendGiftForKakao {
		[ProtoMember(1)] public FriendInfoForKakao info;
	}
}
