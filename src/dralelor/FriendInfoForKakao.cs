using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class FriendInfoForKakao {
		[ProtoMember(1)] public long time;
		[ProtoMember(2)] public string user_id;
	}
}
