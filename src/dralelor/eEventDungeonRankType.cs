namespace dralelor {
	public enum eEventDungeonRankType {
		RANK = 0,
		DISTRIBUTION = 1,
		Point = 2,
		Cnt = 3,
		NONE = 4,
		DUNGEON = 5,
	}
}
