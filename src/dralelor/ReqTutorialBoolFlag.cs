using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqTutorialBoolFlag {
		[ProtoMember(1)] public long flag;
	}
}
