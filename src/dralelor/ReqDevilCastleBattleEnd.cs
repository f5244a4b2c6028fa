using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqDevilCastleBattleEnd {
		[ProtoMember(1)] public bool is_win;
	}
}
