using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_DUNGEON_GET_ITEM; the server answers with ResDungeonGetItem.
	[ProtoContract]
	public class ReqDungeonGetItem {
		[ProtoMember(1)] public List<int> drag_block_no = new List<int>();
		[ProtoMember(2)] public int item_block_no;
		[ProtoMember(3)] public int item_code;
		[ProtoMember(4)] public int item_type;
	}
}
