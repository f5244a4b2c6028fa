using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAchieveComplete {
		[ProtoMember(1)] public int achieve_seq;
		[ProtoMember(2)] public long achieve_sn;
	}
}
