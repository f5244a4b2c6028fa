namespace dralelor {
	public enum eRewardType {
		MATERIAL = 0,
		NONE = 1,
		_None = 2,
		Gold = 3,
		Material = 4,
		Element = 5,
		Token = 6,
		Hero = 7,
		Use = 8,
		Jewel = 9,
		SummonStone = 10,
		UserExp = 11,
		Item = 12,
		HeroEnchantStone = 13,
		SoulSummonStone = 14,
		EtherSummonStone = 15,
		ItemSummonStone = 16,
	}
}
