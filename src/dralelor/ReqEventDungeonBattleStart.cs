using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqEventDungeonBattleStart {
		[ProtoMember(1)] public int monster_block_no;
		[ProtoMember(2)] public long time;
	}
}
