using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqGiantBossInfo {
		[ProtoMember(1)] public int temp;
	}
}
