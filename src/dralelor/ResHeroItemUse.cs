using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResHeroItemUse {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public Hero hero;
		[ProtoMember(2)] public ResultCode result;
	}
}
