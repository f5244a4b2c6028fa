namespace dralelor {
	// Reward kinds; the numbers are the game's eBattleRewardType.
	public enum eRewardType {
		_None = 0,
		NONE = 0,
		Gold = 1,
		Material = 2,
		MATERIAL = 2,
		Element = 3,
		Token = 4,
		Hero = 5,
		Use = 6,
		Jewel = 7,
		SummonStone = 8,
		UserExp = 9,
		Item = 10,
		HeroEnchantStone = 11,
		SoulSummonStone = 12,
		EtherSummonStone = 13,
		ItemSummonStone = 14,
	}
}
