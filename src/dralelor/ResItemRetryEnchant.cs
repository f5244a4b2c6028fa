using ProtoBuf;

namespace dralelor {
	// Response message RES_ITEM_RETRY_ENCHANT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResItemRetryEnchant {
		public enum ResultCode {
			Success = 0,
			UnknownError = 1,
			NoItemTable = 2,
			NotEnoughCash = 3,
			NotRetryEnchantable = 4,
			NoItem = 5,
		}

		[ProtoMember(1)] public long bonus;
		[ProtoMember(2)] public long bonus_grade;
		[ProtoMember(3)] public int currnent_cash;
		[ProtoMember(4)] public long item_sn;
		[ProtoMember(5)] public ResultCode result;
	}
}
