using ProtoBuf;

namespace dralelor {
	// Response message RES_CHANGE_ASSIST_HERO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResChangeAssistHero {
		public enum ResultCode {
			OK = 0,
		}

		[ProtoMember(1)] public Hero new_hero;
		[ProtoMember(2)] public ResultCode result;
	}
}
