using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqPvPReservedSkill {
		[ProtoMember(1)] public long reserved_time;
	}
}
