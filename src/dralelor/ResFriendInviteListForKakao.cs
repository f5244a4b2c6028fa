using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_INVITE_LIST_FOR_KAKAO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendInviteListForKakao {
		[ProtoMember(1)] public List<FriendInfoForKakao> list = new List<FriendInfoForKakao>();
		[ProtoMember(2)] public int total_invite_count;
	}
}
