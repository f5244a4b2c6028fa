using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ASSIST_FRIEND; the server answers with ResAssistFriend.
	[ProtoContract]
	public class ReqAssistFriend {
		[ProtoMember(1)] public long friend_sn;
		[ProtoMember(2)] public bool is_week_hero;
	}
}
