/*
 * Numbers event kinds from _NONE 0 to BATTLESNSCRIPT 19 with no gaps or shared values, so each
 * number has exactly one name.
 */
namespace dralelor {
	// Protocol enum carried in messages.
	public enum eEventType {
		_NONE = 0,
		AC_DUNGEON = 1,
		AARKUN_DUNGEON = 2,
		XMAS_DUNGEON = 3,
		STED_DUNGEON = 4,
		kTimeAttackdungeon = 5,
		kScrollEvent = 6,
		kAttendance = 7,
		kSummer = 8,
		RANDOM_BOSS = 9,
		SUMMON_BOSS = 10,
		NPC_SHOP = 11,
		NPC_PRESENT = 12,
		tower_pvp = 13,
		tower_conquest = 14,
		boss = 15,
		boss_sale = 16,
		TOWER = 17,
		NORMAL = 18,
		BATTLESNSCRIPT = 19,
	}
}
