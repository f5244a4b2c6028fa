/// <summary>
/// Collect missions of one event dungeon floor: up to three rewards set by the server (slot 1~3),
/// each cleared in play, and the reward of the whole floor.
/// </summary>
public class P3EventFloorClearMission
{
	public const int MAX_MISSION_SLOT = 3;

	public int iFloor = 0;
	public int iEventIndex = 0;

	public P3TIItem[] aTiItem = new P3TIItem[MAX_MISSION_SLOT + 1];								// index = slot(1~3)
	public eBattleRewardType[] aRewardType = new eBattleRewardType[MAX_MISSION_SLOT + 1];
	public int[] aRewardCount = new int[MAX_MISSION_SLOT + 2];									// slot 4: the floor's last mission icon, never a mission
	public bool[] aRewardTrue = new bool[MAX_MISSION_SLOT + 1];									// 미션이 있는 슬롯

	public P3TIItem tiItem_Reward = null;														// 전체 클리어 보상
	public eBattleRewardType RewardType;
	public int RewardCount = 0;
	public bool bRewardTrue = false;

	public bool[] aClearFlags = new bool[MAX_MISSION_SLOT + 1];
	public bool[] aNewClearFlags = new bool[MAX_MISSION_SLOT + 1];
	public bool bRecvReward = false;

	public P3EventFloorClearMission()
	{
	}

	/// <summary>
	/// The floor's missions from the event dungeon list: the rewards kept by P3EventDungeonMgr and
	/// the cleared missions (bit (1 << slot) of floorInfo).
	/// </summary>
	public void NProc_SetInfo(int floorInfo, int floor)
	{
		P3EventDungeonMgr eventDungeonMgr = P3GameMgr.Instance.eventDungeonMgr;
		iFloor = floor;
		iEventIndex = eventDungeonMgr.GetEventIndex();

		SetReward(0, (eBattleRewardType)eventDungeonMgr.GetRewardCompleteItemType(floor), eventDungeonMgr.GetRewardCompleteItemIndex(floor), eventDungeonMgr.GetRewardCompleteItemCount(floor));

		System.Collections.Generic.List<dralelor.EventDungeonRewardInfo> listReward = eventDungeonMgr.GetEventDungeonRewardInfo(floor);
		for (int i = 0; listReward != null && i < listReward.Count && i < MAX_MISSION_SLOT; ++i)
			SetReward(i + 1, (eBattleRewardType)listReward[i].reward_type, listReward[i].reward_index, listReward[i].reward_count);

		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
			aClearFlags[i] = aRewardTrue[i] && (floorInfo & (1 << i)) != 0;
	}

	/// <summary>
	/// One mission slot (or slot 0: the floor reward) as the server gives it.
	/// </summary>
	public void SetReward(int iSlot, eBattleRewardType rewardType, int iItemIndex, int iCount)
	{
		P3TIItem tiItem = iItemIndex > 0 ? (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, iItemIndex) : null;
		if (iSlot == 0)
		{
			RewardType = rewardType;
			tiItem_Reward = tiItem;
			RewardCount = iCount;
			bRewardTrue = iCount > 0;
			return;
		}
		aRewardType[iSlot] = rewardType;
		aTiItem[iSlot] = tiItem;
		aRewardCount[iSlot] = iCount;
		aRewardTrue[iSlot] = iCount > 0;
	}

	/// <summary>
	/// Missions cleared in play: bit (1 << slot) of bitMission.
	/// </summary>
	public void UpdateClearFlags(int bitMission)
	{
		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
		{
			if ((bitMission & (1 << i)) == 0 || aRewardTrue[i] == false)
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

	public bool IsComplete()
	{
		int iMissionCount = 0;
		for (int i = 1; i <= MAX_MISSION_SLOT; ++i)
		{
			if (aRewardTrue[i] == false)
				continue;
			++iMissionCount;
			if (aClearFlags[i] == false)
				return false;
		}
		return iMissionCount > 0;
	}

	public bool IsRewardRecevied()
	{
		return bRecvReward;
	}
}
