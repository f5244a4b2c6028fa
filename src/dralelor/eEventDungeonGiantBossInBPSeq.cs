namespace dralelor {
	public enum eEventDungeonGiantBossInBPSeq {
		BP1 = 0,
		BP2 = 1,
	}
}
