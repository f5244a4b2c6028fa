using System.Collections.Generic;

/// <summary>
/// The collect missions of one event's floors (P3EventDungeonMgr keeps one per event), by floor.
/// </summary>
public class P3EventFloorClearMissionMgr
{
	public bool bReceviedFloorList = false;		// 층별 미션 리스트를 받았는지
	Dictionary<int, P3EventFloorClearMission> _dicMissions = new Dictionary<int, P3EventFloorClearMission>();
	Dictionary<int, int> _dicFloorClearCount = new Dictionary<int, int>();

	public P3EventFloorClearMissionMgr()
	{
	}

	/// <summary>
	/// The floor's missions; made empty on first use (the server's floor list fills them).
	/// </summary>
	public P3EventFloorClearMission GetFloorClearMission(int iFloor)
	{
		P3EventFloorClearMission mission = null;
		if (_dicMissions.TryGetValue(iFloor, out mission) == false)
		{
			mission = new P3EventFloorClearMission();
			mission.iFloor = iFloor;
			mission.iEventIndex = iFloor;
			_dicMissions.Add(iFloor, mission);
		}
		return mission;
	}

	public void RewardRecvComplete(int iFloor)
	{
		GetFloorClearMission(iFloor).bRecvReward = true;
	}

	public void UpdateClearFlags(int iFloor, int bitMission)
	{
		GetFloorClearMission(iFloor).UpdateClearFlags(bitMission);
	}

	public int GetFloorClearCount(int iFloor)
	{
		int iCount = 0;
		_dicFloorClearCount.TryGetValue(iFloor, out iCount);
		return iCount;
	}

	public void SetFloorClearCount(int iFloor, int iClearCount)
	{
		_dicFloorClearCount[iFloor] = iClearCount;
	}
}
