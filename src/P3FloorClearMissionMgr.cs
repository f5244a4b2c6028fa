using System.Collections.Generic;

/// <summary>
/// The collect missions of every dungeon floor, by Dungeon table index, and which tower floor
/// lists the server has sent.
/// </summary>
public class P3FloorClearMissionMgr
{
	public int iCurrentWeekIndex = 0;					// 이번 주 요일/주간 던전 회차
	public bool bReceivedFloorList = false;				// 일반 던전 층 리스트 받음
	public bool bReceivedEliteFloorList = false;
	public bool bReceivedWeekFloorList = false;
	public bool bReceivedElementFloorList = false;

	Dictionary<int, P3FloorClearMission> _dicMissions = new Dictionary<int, P3FloorClearMission>();

	public P3FloorClearMissionMgr()
	{
	}

	/// <summary>
	/// The missions of the floor with Dungeon table index iDungeonTableIndex; null if no such row.
	/// </summary>
	public P3FloorClearMission GetFloorClearMission(int iDungeonTableIndex)
	{
		P3FloorClearMission mission = null;
		if (_dicMissions.TryGetValue(iDungeonTableIndex, out mission))
			return mission;

		P3TIDungeon tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, iDungeonTableIndex);
		if (tiDungeon == null)
			return null;

		mission = new P3FloorClearMission(tiDungeon);
		_dicMissions.Add(iDungeonTableIndex, mission);
		return mission;
	}

	public void UpdateClearFlags(int iDungeonTableIndex, int bitMission)
	{
		P3FloorClearMission mission = GetFloorClearMission(iDungeonTableIndex);
		if (mission != null)
			mission.UpdateClearFlags(bitMission);
	}

	public void RewardRecvComplete(int iDungeonTableIndex)
	{
		P3FloorClearMission mission = GetFloorClearMission(iDungeonTableIndex);
		if (mission != null)
			mission.bRecvReward = true;
	}
}
