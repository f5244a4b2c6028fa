/*
 * Holds a decoded hero-evolution reply: the evolved hero's serial and new hero, the material
 * heroes' serials, gold and cp totals, the cp gained, and a result code that names each kind of
 * refusal.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_HERO_EVOLUTION, decoded from the bytes of a response.
	[ProtoContract]
	public class ResHeroEvolution {
		public enum ResultCode {
			SUCCESS = 0,
			SYSTEM_ERROR = 1,
			INVALID_TBL = 2,
			NOT_ENOUGH_HERO_LEVEL = 3,
			NOT_ENOUGH_GOLD = 4,
			NOT_ENOUGH_GEM = 5,
			INVALID_DEST_HERO = 6,
			INVALID_MATERIAL_HERO = 7,
			NOT_MAX_ENCHANT = 8,
			INVALID_MAX_GRADE = 9,
			INVALID_HERO_TYPE = 10,
			NOT_ENOUGH_MATERIAL = 11,
			NOT_ENOUGH_CHARACTER_SLOT = 12,
		}

		[ProtoMember(1)] public int current_cp;
		[ProtoMember(2)] public int current_gold;
		[ProtoMember(3)] public int gain_cp;
		[ProtoMember(4)] public long hero_sn;
		/// <summary>
		/// Starts as an empty list, so a reply listing no materials gives an empty list rather than
		/// null.
		/// </summary>
		[ProtoMember(5)] public List<long> material_hero_sn = new List<long>();
		/// <summary>
		/// Has no initializer, so it stays null when the reply carries no new hero.
		/// </summary>
		[ProtoMember(6)] public Hero new_hero;
		[ProtoMember(7)] public ResultCode result;
	}
}
