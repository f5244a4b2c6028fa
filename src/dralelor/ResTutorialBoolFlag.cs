using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResTutorialBoolFlag {
		[ProtoMember(1)] public long flag;
	}
}
