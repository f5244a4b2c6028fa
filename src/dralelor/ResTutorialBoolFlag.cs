using ProtoBuf;

namespace dralelor {
	// Response message RES_TUTORIAL_BOOL_FLAG, decoded from the bytes of a response.
	[ProtoContract]
	public class ResTutorialBoolFlag {
		[ProtoMember(1)] public long flag;
	}
}
