using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_FRIEND_HERO_INFO; the server answers with ResFriendHeroInfo.
	[ProtoContract]
	public class ReqFriendHeroInfo {
		[ProtoMember(1)] public long friend_hero_sn;
		[ProtoMember(2)] public long friend_sn;
	}
}
