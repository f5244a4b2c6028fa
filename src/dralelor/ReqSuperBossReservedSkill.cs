using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_SUPER_BOSS_RESERVED_SKILL; the server answers with ResSuperBossReservedSkill.
	[ProtoContract]
	public class ReqSuperBossReservedSkill {
		[ProtoMember(1)] public long reserved_time;
	}
}
