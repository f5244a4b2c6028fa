using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ResShopList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public List<int> item_code = new List<int>();
		[ProtoMember(2)] public ResultCode result;
	}
}
