using System;
using System.Collections.Generic;

/// <summary>
/// Devil castle level (row index = level): cost of the next level-up, guard line, pillage gold and
/// the drop group of its rewards.
/// </summary>
public class P3TIDevilCastleLevel : P3TIBase
{
	public int level;
	public int need_gold;
	public int need_element;
	public int guard_line;
	public int server_pillage_gold;
	public int dropgroup_processing_time;		// 초
	public int drop_group;
	public int soul_stone_index;

	public P3TIDevilCastleLevel()
	{
	}

	/// <summary>
	/// The item drop rows of the castle level iLevel's drop group (empty if it has none).
	/// </summary>
	public P3TIItemDrop[] GetDropTable(int iLevel)
	{
		P3TIDevilCastleLevel tiLevel = GetLevelRow(iLevel);
		List<P3TIItemDrop> list = new List<P3TIItemDrop>();
		if (tiLevel == null || tiLevel.drop_group <= 0)
			return list.ToArray();

		int iCount = P3TableMgr.Instance.GetCount(eTableType.ItemDrop);
		for (int i = 1; i <= iCount; ++i)
		{
			P3TIItemDrop tiDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, i);
			if (tiDrop != null && tiDrop.drop_group_index == tiLevel.drop_group)
				list.Add(tiDrop);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Item index of the soul summon stone the castle level iLevel gives.
	/// </summary>
	public int GetSoulStoneIndex(int iLevel)
	{
		P3TIDevilCastleLevel tiLevel = GetLevelRow(iLevel);
		return tiLevel != null ? tiLevel.soul_stone_index : 0;
	}

	P3TIDevilCastleLevel GetLevelRow(int iLevel)
	{
		if (iLevel == level)
			return this;
		return (P3TIDevilCastleLevel)P3TableMgr.Instance.GetData(eTableType.DevilCastleLevel, iLevel);
	}
}
