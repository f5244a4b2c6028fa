namespace dralelor {
	public enum eEventSummonType {
		SUMMON_TYPE_1 = 0,
		SUMMON_TYPE_2 = 1,
		SUMMON_TYPE_3 = 2,
		SALE = 3,
		STEPUP = 4,
		ROULETTE = 5,
		THREE = 6,
	}
}
