using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqFriendHeroInfo {
		[ProtoMember(1)] public long friend_hero_sn;
		[ProtoMember(2)] public long friend_sn;
	}
}
