using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResFriendInviteListForKakao {
		[ProtoMember(1)] public List<FriendInfoForKakao> list = new List<FriendInfoForKakao>();
		[ProtoMember(2)] public int total_invite_count;
	}
}
