namespace dralelor {
	// Protocol enum carried in messages.
	public enum eCheat {
		eCheat_Gold = 0,
		eCheat_Jewel = 1,
		eCheat_BP = 2,
		eCheat_DP = 3,
		eCheat_Element = 4,
		eCheat_Material = 5,
		eCheat_EnchantStone = 6,
	}
}
