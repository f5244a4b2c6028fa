/*
 * Receives a craft result: the crafted Item, two material slots as index and count pairs, and gold
 * and cash both spent and current.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_CRAFT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResCraft {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public int current_gold;
		/// <summary>
		/// item stays null when the server omits it.
		/// </summary>
		[ProtoMember(3)] public Item item;
		[ProtoMember(4)] public int material1_count;
		[ProtoMember(5)] public int material1_index;
		[ProtoMember(6)] public int material2_count;
		[ProtoMember(7)] public int material2_index;
		[ProtoMember(8)] public ResultCode result;
		[ProtoMember(9)] public int spend_cash;
		[ProtoMember(10)] public int spend_gold;
	}
}
