using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonGiantBossInfo {
		[ProtoMember(1)] public long event_sn;
	}
}
