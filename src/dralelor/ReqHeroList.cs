using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqHeroList {
		[ProtoMember(1)] public int temp;
	}
}
