using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqSuperBossReservedSkill {
		[ProtoMember(1)] public long reserved_time;
	}
}
