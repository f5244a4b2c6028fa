using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResDevilCastleBattleNextVsParty {
		public enum ResultCode {
			OK = 0,
			ERROR = 1,
			TABLE_ERROR = 2,
		}

		[ProtoMember(1)] public bool is_end;
		[ProtoMember(2)] public ResultCode result;
		[ProtoMember(3)] public int vs_heros;
	}
}
