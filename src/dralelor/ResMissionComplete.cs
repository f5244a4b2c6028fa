using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResMissionComplete {
		[ProtoMember(1)] public int result;
	}
}
