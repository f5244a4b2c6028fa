using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_GIANT_BOSS_INFO; the server answers with ResGiantBossInfo.
	[ProtoContract]
	public class ReqGiantBossInfo {
		[ProtoMember(1)] public int temp;
	}
}
