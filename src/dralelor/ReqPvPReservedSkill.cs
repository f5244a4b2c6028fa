using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_RESERVED_SKILL; the server answers with ResPvPReservedSkill.
	[ProtoContract]
	public class ReqPvPReservedSkill {
		[ProtoMember(1)] public long reserved_time;
	}
}
