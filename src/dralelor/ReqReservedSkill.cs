using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_RESERVED_SKILL; the server answers with ResReservedSkill.
	[ProtoContract]
	public class ReqReservedSkill {
		[ProtoMember(1)] public long reserved_time;
	}
}
