using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHEAT; the server answers with ResCheat.
	[ProtoContract]
	public class ReqCheat {
		[ProtoMember(1)] public bool is_add;
		[ProtoMember(2)] public eCheat type;
		[ProtoMember(3)] public int value;
	}
}
