using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResFriendSendGiftListForKakao {
		[ProtoMember(1)] public List<FriendInfoForKakao> list = new List<FriendInfoForKakao>();
	}
}
