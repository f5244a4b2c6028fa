using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_TUTORIAL_BOOL_FLAG; the server answers with ResTutorialBoolFlag.
	[ProtoContract]
	public class ReqTutorialBoolFlag {
		[ProtoMember(1)] public long flag;
	}
}
