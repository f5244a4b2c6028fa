using System;

/// <summary>
/// Hero enchant with one grade of enchant stone (material_item_id): stones and gold needed to reach
/// each enchant level, for heroes of grade.
/// </summary>
public class P3TICharacterEnchant : P3TIBase
{
	public int grade;
	public int material_item_id;
	public int enchant_stone_grade;

	public int enchant1_stone_count;
	public int enchant2_stone_count;
	public int enchant3_stone_count;
	public int enchant4_stone_count;
	public int enchant5_stone_count;

	public int enchant1_cost;
	public int enchant2_cost;
	public int enchant3_cost;
	public int enchant4_cost;
	public int enchant5_cost;

	/// <summary>
	/// Indexed by the enchant level to reach (1~5); slot 0 is unused.
	/// </summary>
	[NonSerialized]
	public int[] aEnchantStoneCountBySourceEnchantLevel = new int[6];
	[NonSerialized]
	public int[] aEnchantCostBySourceEnchantLevel = new int[6];

	public int iHeroEnchantStoneGrade { get { return enchant_stone_grade; } }

	public P3TICharacterEnchant()
	{
	}

	public override void Load_Late()
	{
		aEnchantStoneCountBySourceEnchantLevel[1] = enchant1_stone_count;
		aEnchantStoneCountBySourceEnchantLevel[2] = enchant2_stone_count;
		aEnchantStoneCountBySourceEnchantLevel[3] = enchant3_stone_count;
		aEnchantStoneCountBySourceEnchantLevel[4] = enchant4_stone_count;
		aEnchantStoneCountBySourceEnchantLevel[5] = enchant5_stone_count;

		aEnchantCostBySourceEnchantLevel[1] = enchant1_cost;
		aEnchantCostBySourceEnchantLevel[2] = enchant2_cost;
		aEnchantCostBySourceEnchantLevel[3] = enchant3_cost;
		aEnchantCostBySourceEnchantLevel[4] = enchant4_cost;
		aEnchantCostBySourceEnchantLevel[5] = enchant5_cost;
	}
}
