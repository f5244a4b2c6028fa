/*
 * Holds a decoded hero wake-up reply: the hero and material serials, the gold left, the reached
 * wake-up level and a result code.
 */
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_WAKE_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroWakeUp {
		public enum ResultCode {
			Success = 0,
			Fail_Exception = 1,
			Fail_Invalide_Data = 2,
			Fail_Hero_Level = 3,
			Fail_Gold_Lack = 4,
			Fail_Hero_Not_Found = 5,
			Fail_Hero_Material_Not_Found = 6,
			Fail_Hero_Max_Level_Max = 7,
		}

		[ProtoMember(1)] public int current_gold;
		[ProtoMember(2)] public long hero_sn;
		[ProtoMember(3)] public long material_hero_sn;
		[ProtoMember(4)] public ResultCode result;
		/// <summary>
		/// If the reply omits this field it stays 0.
		/// </summary>
		[ProtoMember(5)] public int wake_up_level;
	}
}
