using ProtoBuf;

namespace dralelor {
	// Request message of the game protocol.
	[ProtoContract]
	public class ReqMyAge {
		[ProtoMember(1)] public eMyAgeType type;
	}
}
