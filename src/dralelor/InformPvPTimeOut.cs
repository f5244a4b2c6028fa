using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class InformPvPTimeOut {
		[ProtoMember(1)] public int temp;
	}
}
