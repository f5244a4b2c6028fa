using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAbyssDungeonBattleInfo {
		[ProtoMember(1)] public int temp;
	}
}
