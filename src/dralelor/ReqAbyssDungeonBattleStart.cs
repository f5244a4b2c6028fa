using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAbyssDungeonBattleStart {
		[ProtoMember(1)] public int temp;
	}
}
