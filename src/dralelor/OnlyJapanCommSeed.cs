using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class OnlyJapanCommSeed {
		[ProtoMember(1)] public string device_uuid;
		[ProtoMember(2)] public string user_no;
	}
}
