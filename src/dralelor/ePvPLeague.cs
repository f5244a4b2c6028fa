namespace dralelor {
	// PvP leagues, numbered as P3String.GetPVPLeagueName reads them (1 challenger .. 6 bronze); 0 is no league yet.
	public enum ePvPLeague {
		NATE = 0,
		CHALLENGER = 1,
		challenger = 1,
		DIAMOND = 2,
		D = 2,
		PLATINUM = 3,
		GOLD = 4,
		SILVER = 5,
		BRONZE = 6,
		Bronze = 6,
		PL06 = 6,
	}
}
