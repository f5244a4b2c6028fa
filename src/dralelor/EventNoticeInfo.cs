using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventNoticeInfo {
		[ProtoMember(1)] public string title_image;
		[ProtoMember(2)] public int event_sn;
	}
}
