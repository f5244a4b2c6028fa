using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResChangeAssistHero {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public BattleStatusHero new_hero;
		[ProtoMember(2)] public ResultCode result;
	}
}
