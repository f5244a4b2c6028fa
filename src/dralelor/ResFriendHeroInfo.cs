using ProtoBuf;

namespace dralelor {
	// Response message RES_FRIEND_HERO_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResFriendHeroInfo {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL = 1,
			ERR_FRIEND_NOT_FOUND = 2,
			ERR_INVALID_DATA = 3,
			ERR_HERO_NOT_FOUND = 4,
		}

		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public Hero hero;
		[ProtoMember(3)] public ResultCode result;
	}
}
