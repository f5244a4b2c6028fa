using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class FriendInfoForKakao {
		[ProtoMember(1)] public long time;
		[ProtoMember(2)] public string user_id;
	}
}
