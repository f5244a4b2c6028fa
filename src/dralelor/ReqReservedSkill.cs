using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqReservedSkill {
		[ProtoMember(1)] public long reserved_time;
	}
}
