using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
