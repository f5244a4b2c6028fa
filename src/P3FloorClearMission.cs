using System.Collections.Generic;

/// <summary>
/// Collect missions of one dungeon floor: the floor's treasure boxes 1~3 (slot = box), each
/// cleared when its box is taken, and the reward given once all are cleared.
/// </summary>
public class P3FloorClearMission
{
	public const int MAX_MISSION_SLOT = 3;

	public P3TIDungeon tiDungeon = null;
	public P3TIItemDrop[] aTiItemDrop = new P3TIItemDrop[MAX_MISSION_SLOT + 2];	// index = slot(1~3), null = no mission (slot 4: the floor's last mission icon, never a mission)
	public P3TIItemDrop tiItemDrop_Reward = null;									// 전체 클리어 보상
	public bool[] aClearFlags = new bool[MAX_MISSION_SLOT + 1];
	public bool[] aNewClearFlags = new bool[MAX_MISSION_SLOT + 1];					// 클리어 연출 전
	public bool bRecvReward = false;
	public bool bFloorClear = false;

	public P3FloorClearMission(P3TIDungeon tiDungeon)
	{
		this.tiDungeon = tiDungeon;
		if (tiDungeon == null)
			return;

		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
			aTiItemDrop[i] = GetFirstDrop(tiDungeon.aTreasureBoxDropGroup[i]);
		tiItemDrop_Reward = GetFirstDrop(tiDungeon.complete_reward_dropgroup);
	}

	static P3TIItemDrop GetFirstDrop(int iDropGroup)
	{
		if (iDropGroup <= 0)
			return null;

		int iCount = P3TableMgr.Instance.GetCount(eTableType.ItemDrop);
		for (int i = 1; i <= iCount; ++i)
		{
			P3TIItemDrop tiDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, i);
			if (tiDrop != null && tiDrop.drop_group_index == iDropGroup)
				return tiDrop;
		}
		return null;
	}

	/// <summary>
	/// The floor's state from the server's floor list.
	/// </summary>
	public void NProc_SetInfo(dralelor.Floor floor)
	{
		bFloorClear = floor.is_clear;
	}

	/// <summary>
	/// Missions cleared in play: bit (1 << slot) of bitMission. Newly cleared slots wait for their
	/// effect (GetNewClearSlot).
	/// </summary>
	public void UpdateClearFlags(int bitMission)
	{
		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
		{
			if ((bitMission & (1 << i)) == 0 || aTiItemDrop[i] == null)
				continue;
			if (aClearFlags[i] == false)
			{
				aClearFlags[i] = true;
				aNewClearFlags[i] = true;
			}
		}
	}

	public bool IsClear(int iSlot)
	{
		return aClearFlags[iSlot];
	}

	public bool IsNewClear(int iSlot)
	{
		return aNewClearFlags[iSlot];
	}

	public bool IsHaveNewClear()
	{
		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
		{
			if (aNewClearFlags[i])
				return true;
		}
		return false;
	}

	/// <summary>
	/// The next slot whose clear effect has not played (its new flag is taken off); 0 if none.
	/// </summary>
	public int GetNewClearSlot()
	{
		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
		{
			if (aNewClearFlags[i])
			{
				aNewClearFlags[i] = false;
				return i;
			}
		}
		return 0;
	}

	public int GetMissionCount()
	{
		int iCount = 0;
		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
		{
			if (aTiItemDrop[i] != null)
				++iCount;
		}
		return iCount;
	}

	public int GetClearMissionCount()
	{
		int iCount = 0;
		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
		{
			if (aTiItemDrop[i] != null && aClearFlags[i])
				++iCount;
		}
		return iCount;
	}

	/// <summary>
	/// All missions of the floor cleared (a floor without missions is never complete).
	/// </summary>
	public bool IsComplete()
	{
		int iMissionCount = GetMissionCount();
		return iMissionCount > 0 && GetClearMissionCount() == iMissionCount;
	}

	public bool IsRewardRecevied()
	{
		return bRecvReward;
	}
}
