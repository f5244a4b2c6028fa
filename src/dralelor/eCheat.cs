namespace dralelor {
	// Protocol enum carried in messages.
	public enum eCheat {
		eCheat_Gold = 1,
		eCheat_Jewel = 2,
		eCheat_BP = 3,
		eCheat_DP = 6,
		eCheat_Element = 4,
		eCheat_Material = 5,
		eCheat_EnchantStone = 7,
	}
}
