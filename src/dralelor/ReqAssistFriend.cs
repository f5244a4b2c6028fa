using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAssistFriend {
		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public bool is_week_hero;
	}
}
