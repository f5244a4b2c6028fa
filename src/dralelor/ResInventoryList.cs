using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_INVENTORY_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResInventoryList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public List<Item> item = new List<Item>();
		[ProtoMember(2)] public ResultCode result;
	}
}
