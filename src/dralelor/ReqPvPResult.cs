using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PVP_RESULT; the server answers with ResPvPResult.
	[ProtoContract]
	public class ReqPvPResult {
		[ProtoMember(1)] public bool is_win;
		[ProtoMember(2)] public int my_hero_total_damage;
		[ProtoMember(3)] public int my_hero_total_hp;
		[ProtoMember(4)] public int vs_hero_total_damage;
		[ProtoMember(5)] public int vs_hero_total_hp;
	}
}
