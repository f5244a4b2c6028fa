namespace dralelor {
	public enum ePvPLeague {
		D = 0,
		PL06 = 1,
		Bronze = 2,
		NATE = 3,
		challenger = 4,
		BRONZE = 5,
		SILVER = 6,
		GOLD = 7,
		PLATINUM = 8,
		DIAMOND = 9,
		CHALLENGER = 10,
	}
}
