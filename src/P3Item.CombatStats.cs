using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class P3Item
{
	/// <summary>
	/// Rebuilds aTotalCombatStat: the table stat, the main stat raised by the enchant level's
	/// rate (ItemEnchantUpStat), plus the bonus stats the enchant added (counted per stat and grade
	/// from iBonusCombatStatFlag / iBonusCombatStatGradeFlag).
	/// </summary>
	public void UpdateCombatStats()
	{
		for (int i = 0; i < aTotalCombatStat.Length; ++i)
		{
			aTotalCombatStat[i] = 0;
			for (int j = 0; j < 4; ++j)
				aBonusCombatStatCounts[i, j] = 0;
		}

		if (tiItem == null)
		{
			_bCombatStatUpdated = true;
			return;
		}

		for (int i = 0; i < aTotalCombatStat.Length && i < tiItem.aCombatStats.Length; ++i)
			aTotalCombatStat[i] = tiItem.aCombatStats[i];

		// 강화: 주 스탯 상승
		eCombatStatType mainStatType = GetMainStatType();
		if (mainStatType != eCombatStatType._None && iEnchantLevel > 0)
		{
			P3TIItemEnchantUpStat tiItemUpStat = (P3TIItemEnchantUpStat)P3TableMgr.Instance.GetData(eTableType.ItemEnchantUpStat, iEnchantLevel);
			if (tiItemUpStat != null)
			{
				int iMainStat = aTotalCombatStat[(int)mainStatType];
				aTotalCombatStat[(int)mainStatType] = Mathf.FloorToInt(iMainStat * (1f + ((int)tiItemUpStat.up_stat_rate * 0.01f)));
			}
		}

		// 추가 스탯: N 번째 추가 스탯의 종류와 등급
		for (int iBonus = 1; ; ++iBonus)
		{
			eCombatStatType bonusType = GetItemBonusStatType(iBonus);
			if (bonusType == eCombatStatType._None)
				break;

			int iGrade = GetItemBonusStatGradeIndex(iBonus);
			if (iGrade < 1 || iGrade > 3)
				continue;

			aBonusCombatStatCounts[(int)bonusType, iGrade] = (int)aBonusCombatStatCounts[(int)bonusType, iGrade] + 1;
		}

		for (int i = 1; i < aTotalCombatStat.Length; ++i)
			aTotalCombatStat[i] = (int)aTotalCombatStat[i] + GetBonusCombatStat((eCombatStatType)i);

		_bCombatStatUpdated = true;
	}
}
