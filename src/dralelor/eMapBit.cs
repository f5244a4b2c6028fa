namespace dralelor {
	// Protocol enum carried in messages.
	public enum eMapBit {
		NOTHING = 0,
		SOMETHINGNESS = 1,
		TREASURE = 2,
		ALTAR = 3,
		ESCAPE = 4,
		BATTLE_RAND = 5,
		TREASURE_RAND = 6,
		BATTLE = 7,
		LEADER = 8,
		START = 9,
	}
}
