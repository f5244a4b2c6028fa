using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_SHOP_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResShopList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public List<int> item_code = new List<int>();
		[ProtoMember(2)] public ResultCode result;
	}
}
