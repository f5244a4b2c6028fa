namespace dralelor {
	// Protocol enum carried in messages.
	public enum eEventDungeonGiantBossInBPSeq {
		BP1 = 0,
		BP2 = 1,
	}
}
