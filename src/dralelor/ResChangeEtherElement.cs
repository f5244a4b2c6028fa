/*
 * Receives the outcome of an ether element change: a result code, the remaining ticket count, the
 * full element list, and the single element type and count gained.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_CHANGE_ETHER_ELEMENT, decoded from the bytes of a response.
	[ProtoContract]
	public class ResChangeEtherElement {
		/// <summary>
		/// These values are wire numbers; renumbering them breaks decoding of server replies.
		/// </summary>
		public enum ResultCode {
			Success = 0,
			Fail_Exception = 1,
			Fail_Invalide_Data = 2,
			Fail_Hero_Not_Found = 3,
			Fail_Item_Lack = 4,
			Fail_Gold_Lack = 5,
		}

		[ProtoMember(1)] public int current_change_ether_ticket;
		[ProtoMember(2)] public List<int> current_element = new List<int>();
		[ProtoMember(3)] public int gain_element_count;
		[ProtoMember(4)] public int gain_element_type;
		[ProtoMember(5)] public long req_hero_sn;
		[ProtoMember(6)] public ResultCode result;
	}
}
