using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqAbyssDungeonBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
