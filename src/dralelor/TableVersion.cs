using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class TableVersion {
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public int version;
	}
}
