namespace dralelor {
	// Protocol enum carried in messages.
	public enum eEventDungeonRankType {
		NONE = 0,
		RANK = 1,
		DISTRIBUTION = 2,
		Point = 3,
		Cnt = 4,
		DUNGEON = 5,
	}
}
