/*
 * Lists element item kinds from NONE 0 to WEAPON_CARD 12, each number one above the last.
 */
namespace dralelor {
	// Protocol enum carried in messages.
	public enum eElementItemType {
		NONE = 0,
		BUFF_ITEM = 1,
		NORMAL_ITEM = 2,
		POINT_ITEM = 3,
		PARTY_SKILL = 4,
		GOLD = 5,
		ELEMENT_ENCHANT = 6,
		MINI_PUZZLE = 7,
		CHAISTON = 8,
		WIDE_PUZZLE = 9,
		TIME = 10,
		CHANCE = 11,
		WEAPON_CARD = 12,
	}
}
