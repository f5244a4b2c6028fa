using ProtoBuf;

namespace dralelor {
	// Message the server sends unasked (INFORM_INVALID_USER).
	[ProtoContract]
	public class InformInvalidUser {
	}
}
