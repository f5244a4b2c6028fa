namespace dralelor {
	// Kinds of event summon: 1 sale, 2 step-up, 3 roulette (PanelHeroSummonMgr's cases 1 to 3), 4 the 3x3 summon.
	public enum eEventSummonType {
		SUMMON_TYPE_1 = 1,
		SALE = 1,
		SUMMON_TYPE_2 = 2,
		STEPUP = 2,
		SUMMON_TYPE_3 = 3,
		ROULETTE = 3,
		THREE = 4,
	}
}
