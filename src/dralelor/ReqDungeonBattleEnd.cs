using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDungeonBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
