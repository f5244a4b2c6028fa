/*
 * Holds the ether conversion response. protobuf-net matches fields by tag, and current_element
 * starts as an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ETHER_CONVERTION, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEtherConvertion {
		/// <summary>
		/// Only Success is 0, so a missing result field reads as Success. The eight other codes are
		/// all nonzero.
		/// </summary>
		public enum ResultCode {
			Success = 0,
			Fail_Exception = 1,
			Fail_Invalide_Data = 2,
			Fail_Hero_Not_Found = 3,
			Fail_Item_Lack = 4,
			Fail_Gold_Lack = 5,
			Fail_Hero_Cannot_Convert = 6,
			Fail_HERO_TYPE = 7,
			Fail_Grade = 8,
		}

		[ProtoMember(1)] public List<int> current_element = new List<int>();
		[ProtoMember(2)] public int current_gold;
		[ProtoMember(3)] public int gain_element_count;
		[ProtoMember(4)] public int gain_element_type;
		[ProtoMember(5)] public int gain_gold;
		[ProtoMember(6)] public long hero_sn;
		[ProtoMember(7)] public ResultCode result;
	}
}
