/*
 * Keeps the client's event dungeon state, mostly in dictionaries keyed by event serial number:
 * floor tables, encounter monsters, giant boss data, per-user progress, points and per-floor clear
 * and mission flags. Most getters, and several setters, use P3GlobalDatas._currNoticeEvent as the
 * key, while others take an explicit eventSN. Data stored under one serial is therefore only
 * visible to current-event getters when _currNoticeEvent holds that same serial. Missing keys
 * usually yield null, 0, 1 or an empty string rather than an exception. Floor mission state is
 * handed to one P3EventFloorClearMissionMgr per event, which is created lazily by some of the
 * current-event methods.
 */
using UnityEngine;
using System.Collections.Generic;
using dralelor;
using CodeStage.AntiCheat.ObscuredTypes;

public class P3EventDungeonMgr
{
	// 이벤트 던전 정보
	public int curEventDungeonIndex;
	/// <summary>
	/// Floor table per event serial. AddEventDungeonList replaces the whole list, and the floor
	/// getters below read the list for the current event.
	/// </summary>
	private Dictionary<ObscuredLong, List<EventDungeonInfo>> _dicEventDungeon = new Dictionary<ObscuredLong, List<EventDungeonInfo>>();

	
	// 조우 몬스터 정보
	private Dictionary<ObscuredLong, List<EventDungeonNpcInfo>> _dicEventNpcInfo = new Dictionary<ObscuredLong, List<EventDungeonNpcInfo>>();
    /// <summary>
    /// Serial of the monster being encountered. GetEventNpcInfo matches this against each entry's
    /// sn in the current event's monster list.
    /// </summary>
    public ObscuredLong curEventNpcSN = 0;
	
	// 이벤트 던전 진행도 정보
	private Dictionary<ObscuredLong, P3EventFloorClearMissionMgr> _dicEventFloorClearMission = new Dictionary<ObscuredLong, P3EventFloorClearMissionMgr>();
	
	// 이벤트 보스 정보
	private Dictionary<ObscuredLong, EventDungeonGiantBossInfo> _dicEventDungeonGiantBossInfo = new Dictionary<ObscuredLong, EventDungeonGiantBossInfo>();

	// 이벤트 보스 appear여부
	public ObscuredBool bEventGiantBossAppear = false;

	// 이벤트 보스 현재 상황
	private Dictionary<ObscuredLong, P3EventGiantBoss> _dicEventGiantBoss = new Dictionary<ObscuredLong, P3EventGiantBoss>();
	
	// 이벤트 일반 정보
	public ResEventSummonInfo eventSummonInfo;
	private List<EventInfo> _EventInfo = new List<EventInfo>();
	private Dictionary<ObscuredLong, EventUser> _dicEventUser = new Dictionary<ObscuredLong, EventUser>();
	private ObscuredBool[] aEventFloorClearFlags = new ObscuredBool[65];
	private Dictionary<ObscuredLong, int> dicEventLastPlayedFloorTableIndex = new Dictionary<ObscuredLong, int>();
	private Dictionary<ObscuredLong, int> dicEventClearedMaxFloor = new Dictionary<ObscuredLong, int>();
	/// <summary>
	/// Per-event array of 65 clear flags, indexed directly by floor number, so only floors 0 to 64
	/// are usable; any other index throws IndexOutOfRangeException.
	/// </summary>
	private Dictionary<ObscuredLong, ObscuredBool[]> dicEventFloorClearFlags = new Dictionary<ObscuredLong, ObscuredBool[]>();
	/// <summary>
	/// Event points per serial. SetEventPT writes under an explicit serial, and GetEventPT reads
	/// under the current event.
	/// </summary>
	private Dictionary<ObscuredLong, ObscuredInt> dicEventPT = new Dictionary<ObscuredLong, ObscuredInt>();	
	
	// 이벤트 던전 층별 몬스터 전멸 플래그(캐릭터 다운시 연출을 설정)
	private Dictionary<ObscuredLong, List<ObscuredBool>> listEventFloorMonsterClearFlag = new Dictionary<ObscuredLong, List<ObscuredBool>>();
	
	/// <summary>
	/// An existing entry is updated in place, so a P3EventGiantBoss already returned by
	/// GetEventGiantBoss sees the new values; otherwise a new one is added. expireTime is passed to
	/// the DateTime(long) constructor, which reads it as ticks of 100 ns since 0001-01-01 and
	/// throws ArgumentOutOfRangeException outside the DateTime range.
	/// </summary>
	public void SetEventGiantBoss(ObscuredLong eventSN, ObscuredInt bossIndex, ObscuredInt bosshp1, ObscuredInt bosshp2, ObscuredInt bosshp3, ObscuredInt bosslevel, ObscuredLong expireTime)
	{
		if(_dicEventGiantBoss.ContainsKey(eventSN))
		{
			_dicEventGiantBoss[eventSN].index = bossIndex;
			_dicEventGiantBoss[eventSN].hp1 = bosshp1;
			_dicEventGiantBoss[eventSN].hp2 = bosshp2;
			_dicEventGiantBoss[eventSN].hp3 = bosshp3;
			_dicEventGiantBoss[eventSN].level = bosslevel;
			_dicEventGiantBoss[eventSN].dtExpireTime = new System.DateTime(expireTime);
		}
		else
		{
			P3EventGiantBoss eventGiantboss = new P3EventGiantBoss();
			eventGiantboss.index = bossIndex;
			eventGiantboss.hp1 = bosshp1;
			eventGiantboss.hp2 = bosshp2;
			eventGiantboss.hp3 = bosshp3;
			eventGiantboss.level = bosslevel;
			eventGiantboss.dtExpireTime = new System.DateTime(expireTime);
			_dicEventGiantBoss.Add(eventSN, eventGiantboss);
		}
	}
	
	public P3EventGiantBoss GetEventGiantBoss(ObscuredLong eventSN)
	{
		if(_dicEventGiantBoss.ContainsKey(eventSN))
			return _dicEventGiantBoss[eventSN];
		else
			return null;
	}

    /// <summary>
    /// Pads the event's flag list with false until iFloorIndex is a valid index. For example, a
    /// list of Count 2 and floor 4 gets indices 2, 3 and 4 added, giving Count 5. Both the setter
    /// and the getter call this before indexing.
    /// </summary>
    private void CheckFloorMonsterClearFlag(ObscuredLong eventSN, int iFloorIndex)
    {
        if(!listEventFloorMonsterClearFlag.ContainsKey(eventSN))
        {
            listEventFloorMonsterClearFlag.Add(eventSN, new List<ObscuredBool>());
        }

        //제일 윗 층을 위해 체크
        if (listEventFloorMonsterClearFlag[eventSN].Count <= iFloorIndex)
        {
            for (int i = listEventFloorMonsterClearFlag[eventSN].Count; i <= iFloorIndex; i++)
            {
                listEventFloorMonsterClearFlag[eventSN].Add(false);
            }
        }
    }
    public void SetFloorMonsterClearFlag(ObscuredLong eventSN, int iFloorIndex, bool bMonsterClearFlag)
    {
        CheckFloorMonsterClearFlag(eventSN, iFloorIndex);
		listEventFloorMonsterClearFlag[eventSN][iFloorIndex] = bMonsterClearFlag;
    }

    /// <summary>
    /// Reading a floor that was never set returns false, and as a side effect it creates the list
    /// entries up to that floor.
    /// </summary>
    public bool GetFloorMonsterClearFlag(ObscuredLong eventSN, int iFloorIndex)
    {
        CheckFloorMonsterClearFlag(eventSN, iFloorIndex);
        return listEventFloorMonsterClearFlag[eventSN][iFloorIndex];
    }

	public List<EventDungeonInfo> GetEventDungeonList()
	{
		if(_dicEventDungeon.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return _dicEventDungeon[P3GlobalDatas._currNoticeEvent];
		else
			return null;
	}

	public void AddEventDungeonList(ObscuredLong eventSN, List<EventDungeonInfo> eventDungeonInfo)
	{
		if(_dicEventDungeon.ContainsKey(eventSN))
			_dicEventDungeon[eventSN] = eventDungeonInfo;
		else
			_dicEventDungeon.Add(eventSN, eventDungeonInfo);
	}
	
	public List<EventInfo> GetEventInfo()
	{
		return _EventInfo;
	}
	
	/// <summary>
	/// The loop has no break, so if several entries share the current serial the last one wins; the
	/// result is an empty string when none match.
	/// </summary>
	public string GetPtImage()
	{
		string strPtImage = string.Empty;
		List<EventInfo> _EventInfo = GetEventInfo();
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if((long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				strPtImage = _EventInfo[i].pt_image;
			}
		}
		return strPtImage;
	}

	/// <summary>
	/// Returns the first matching entry's prologue scenario, or null when the current event is not
	/// in _EventInfo.
	/// </summary>
	public string GetEventProlougeSenario()
	{
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if( (long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				return _EventInfo[i].prologue_event;
			}
		}
		return null;
	}

	public string GetEventEpilougueSenario()
	{
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if( (long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				return _EventInfo[i].custom_event;
			}
		}
		return null;
	}

    /// <summary>
    /// 에필로그 시나리오가 보여지는 클리어회수를 가져오기 위한 함수 
    /// </summary>
    /// <returns></returns>
	public int GetEventEpilougueSenarioCount()
	{
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if( (long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				return _EventInfo[i].custom_event_battle_count;
			}
		}
		// The fallback of 100 applies when the current event is missing from _EventInfo, so
		// CheckEventGiantEpilougeuScenario then compares the clear count against 100.
		return 100;
	}

	public string GetEventTitle()
	{
		string eventTitle = string.Empty;
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if( (long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				eventTitle = _EventInfo[i].title;
			}
		}
		return eventTitle;
	}

	/// <summary>
	/// Returns the list position of the last entry matching the current event, clamped to 1..4. A
	/// match at position 0 and no match both give 1, and a match at position 6 gives 4.
	/// </summary>
	public int GetEventIndex()
	{
		int eventIndex = 0;
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if( (long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				eventIndex = i;
			}
		}
		eventIndex = Mathf.Clamp(eventIndex, 1, 4);
		return eventIndex;
	}
	
	/// <summary>
	/// Defaults to NORMAL when no entry matches; with duplicates the last match wins.
	/// </summary>
	public eEventType GetEventType()
	{
		eEventType eEventType = eEventType.NORMAL;
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if( (long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				eEventType = _EventInfo[i].type;
			}
		}
		
		return eEventType;
	}

	/// <summary>
	/// 타이틀 이미지 Obb_Resource 경로
	/// </summary>
	/// <returns>The event image.</returns>
	public string GetEventImage()
	{
		// Breaks on the first match, unlike GetEventTitle and GetPtImage, which keep the last.
		string eventImage = string.Empty;
		for(int i = 0; i < _EventInfo.Count; i++)
		{
			if( (long)P3GlobalDatas._currNoticeEvent == _EventInfo[i].sn)
			{
				eventImage = _EventInfo[i].title_image;
				break;
			}
		}
		return eventImage;
	}

	// 이벤트 던전 몹 스트럭처 셋팅 
	public void AddEventNpcInfo(ObscuredLong eventSN, List<EventDungeonNpcInfo> eventNpcInfo)
	{
		if(_dicEventNpcInfo.ContainsKey(eventSN))
			_dicEventNpcInfo[eventSN] = eventNpcInfo;
		else
			_dicEventNpcInfo.Add(eventSN, eventNpcInfo);
	}

	public List<EventDungeonNpcInfo> GetEventNpcInfoList()
	{
		if(_dicEventNpcInfo.ContainsKey(P3GlobalDatas._currNoticeEvent))
		    return _dicEventNpcInfo[P3GlobalDatas._currNoticeEvent];
		else
			return null;
	}

    /// <summary>
    /// Returns the first monster of the current event's list, or null if the list is missing or
    /// empty.
    /// </summary>
    public EventDungeonNpcInfo GetEventNpcInfoForNpcPresent(){
        List<EventDungeonNpcInfo> eventNpcList = GetEventNpcInfoList();
        if(eventNpcList != null && eventNpcList.Count > 0){
            return eventNpcList[0]; //임시로 1번 몬스터 아이콘을 보여줌
        }
        return null;
    }

    /// <summary>
    /// Null when the current event has no monster list or no entry has sn equal to curEventNpcSN.
    /// </summary>
    public EventDungeonNpcInfo GetEventNpcInfo()
	{
        List<EventDungeonNpcInfo> eventNpcList = GetEventNpcInfoList();
        if(eventNpcList != null){
            for(int i = 0; i < eventNpcList.Count; i++)
            {
                if (eventNpcList[i].sn == curEventNpcSN)
                {					
                    return eventNpcList[i];
                }
            }
		}
		
		return null;
	}
	
	private List<EventDungeonInfo> GetEventList()
	{
		if(_dicEventDungeon.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return _dicEventDungeon[P3GlobalDatas._currNoticeEvent];
		else
			return null;
	}
	
	/// <summary>
	/// Like every floor getter below, this scans the current event's table for the first entry with
	/// this floor and falls back to an empty string or 0 when none match. GetEventList returns null
	/// when AddEventDungeonList has not stored a table under the current event, and the loop then
	/// throws NullReferenceException.
	/// </summary>
	public string GetEventDungeonFloorName(int floor)
	{
		string floor_name = string.Empty;
		List<EventDungeonInfo> listEvent = GetEventList();
		for(int i = 0; i < listEvent.Count; i++)
		{
			if(listEvent[i].floor == floor)
			{
				floor_name = listEvent[i].floor_name;
				break;
			}
		}		
		return floor_name;
	}

	public int GetEventDungeonFootPrintRate(int floor)
	{
		int limitRate = 0;
		List<EventDungeonInfo> listEvent = GetEventList();
		for(int i = 0; i < listEvent.Count; i++)
		{
			if(listEvent[i].floor == floor)
			{
				limitRate = listEvent[i].limit_footprint_rate;
				break;
			}
		}		
		return limitRate;
	}
	

	public int GetEventDungeonBattleTurn(int floor)
	{
		int limitRate = 0;
		List<EventDungeonInfo> listEvent = GetEventList();
		for(int i = 0; i < listEvent.Count; i++)
		{
			if(listEvent[i].floor == floor)
			{
				limitRate = listEvent[i].limit_battle_turn;
				break;
			}
		}		
		return limitRate;
	}

    public int GetNeedDP(int floor)
    {
        int need_dp = 0;
        List<EventDungeonInfo> listEvent = GetEventList();
        for (int i = 0; i < listEvent.Count; i++)
        {
            if (listEvent[i].floor == floor)
            {
                need_dp = listEvent[i].need_dp;
                break;
            }
        }
        return need_dp;
    }
	
	public int GetRewardCompleteItemType(int floor)
	{
		int itemType = 0;
		List<EventDungeonInfo> listEvent = GetEventList();
		for(int i = 0; i < listEvent.Count; i++)
		{
			if(listEvent[i].floor == floor)
			{
				itemType = listEvent[i].reward_complete_type;
				break;
			}
		}		
		return itemType;
	}
	
	public int GetRewardCompleteItemCount(int floor)
	{
		int itemCount = 0;
		List<EventDungeonInfo> listEvent = GetEventList();
		for(int i = 0; i < listEvent.Count; i++)
		{
			if(listEvent[i].floor == floor)
			{
				itemCount = listEvent[i].reward_complete_count;
				break;
			}
		}		
		return itemCount;
	}
	
	public int GetRewardCompleteItemIndex(int floor)
	{
		int itemIndex = 0;
		List<EventDungeonInfo> listEvent = GetEventList();
		for(int i = 0; i < listEvent.Count; i++)
		{
			if(listEvent[i].floor == floor)
			{
				itemIndex = listEvent[i].reward_complete_index;
				break;
			}
		}		
		return itemIndex;
	}

	/// <summary>
	/// Returns the matching floor's rewards, or null when no entry has this floor number.
	/// </summary>
	public List<EventDungeonRewardInfo> GetEventDungeonRewardInfo(int floor)
	{
		List<EventDungeonInfo> listEvent = GetEventList();
		List<EventDungeonRewardInfo> rewardList = null;
		for(int i = 0; i < listEvent.Count; i++)
		{
			if(listEvent[i].floor == floor)
			{
				rewardList = listEvent[i].rewards;
				break;
			}
		}
		
		return rewardList;
	}
	
	/// <summary>
	/// Keyed by the current event rather than by a passed serial, so _currNoticeEvent must already
	/// be set when the boss info arrives.
	/// </summary>
	public void SetEventDungeonGiantBossInfo(EventDungeonGiantBossInfo eventDungeonGiantBossinfo)
	{
		if(_dicEventDungeonGiantBossInfo.ContainsKey(P3GlobalDatas._currNoticeEvent))
			_dicEventDungeonGiantBossInfo[P3GlobalDatas._currNoticeEvent] = eventDungeonGiantBossinfo;
		else
			_dicEventDungeonGiantBossInfo.Add(P3GlobalDatas._currNoticeEvent, eventDungeonGiantBossinfo);
	}
	
	public EventDungeonGiantBossInfo GetEventDungeonGiantBossInfo()
	{
		if(_dicEventDungeonGiantBossInfo.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return _dicEventDungeonGiantBossInfo[P3GlobalDatas._currNoticeEvent];
		else
			return null;
	}
	
	public void SetEventUser(EventUser eventUser)
	{
		if(_dicEventUser.ContainsKey(P3GlobalDatas._currNoticeEvent))
			_dicEventUser[P3GlobalDatas._currNoticeEvent] = eventUser;
		else
			_dicEventUser.Add(P3GlobalDatas._currNoticeEvent, eventUser);
	}
	
	/// <summary>
	/// Has no effect unless SetEventUser has stored a user for the current event.
	/// </summary>
	public void SetEventGiantBossClearCount(int clearCount)
	{
		if(_dicEventUser.ContainsKey(P3GlobalDatas._currNoticeEvent))
			_dicEventUser[P3GlobalDatas._currNoticeEvent].giant_boss_clear_count = clearCount;
	}
	
	/// <summary>
	/// Returns 0 when the current event has no stored user.
	/// </summary>
	public ObscuredInt GetEventGiantBossClearCount()
	{
		ObscuredInt giant_boss_clear_count = 0;
		if(_dicEventUser.ContainsKey(P3GlobalDatas._currNoticeEvent))
			giant_boss_clear_count = _dicEventUser[P3GlobalDatas._currNoticeEvent].giant_boss_clear_count;

		return giant_boss_clear_count;
	}
	
	public EventUser GetEventUser()
	{
		if(_dicEventUser.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return _dicEventUser[P3GlobalDatas._currNoticeEvent];
		else
			return null;
	}

	/// <summary>
	/// True only on exact equality. For example, an epilogue count of 5 with 5 clears gives true,
	/// while 4 or 6 clears give false.
	/// </summary>
	public bool CheckEventGiantEpilougeuScenario()
	{
		int EpilougeCnt = GetEventEpilougueSenarioCount();
		int ClearCnt = (int)GetEventGiantBossClearCount();
		if( EpilougeCnt == ClearCnt )
			return true;
		return false;
	}

	/// <summary>
	/// 이벤트 던전 미션 가져오기
	/// </summary>
	/// <returns>The event floor mission.</returns>
	/// <param name="currFloor">Curr floor.</param>
	public P3EventFloorClearMission GetEventFloorClearMission(int currFloor)
	{
		// The first call for an event with no manager adds an empty P3EventFloorClearMissionMgr
		// and returns null; later calls delegate to that manager. UpdateClearFlags,
		// SetEventFloorClearCount and the received-flag setters do nothing until such a manager
		// exists.
		if(_dicEventFloorClearMission.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return _dicEventFloorClearMission[P3GlobalDatas._currNoticeEvent].GetFloorClearMission(currFloor);
		else
			_dicEventFloorClearMission.Add(P3GlobalDatas._currNoticeEvent, new P3EventFloorClearMissionMgr());
		return null;
	}

	/// <summary>
	/// 이벤트 던전 보상 수령 체크
	/// </summary>
	/// <param name="currFloor">Curr floor.</param>
	public void RewardRecvComplete(int currFloor)
	{
		// When the manager is missing, this only creates it and does not forward the call, so that
		// first call records nothing.
		if(_dicEventFloorClearMission.ContainsKey(P3GlobalDatas._currNoticeEvent))
			_dicEventFloorClearMission[P3GlobalDatas._currNoticeEvent].RewardRecvComplete(currFloor);
		else
			_dicEventFloorClearMission.Add(P3GlobalDatas._currNoticeEvent, new P3EventFloorClearMissionMgr());
	}

	/// <summary>
	/// Uses the explicit eventSN as the key but takes the floor from P3GlobalDatas._currTowerFloor,
	/// so the tower floor must be current when this runs.
	/// </summary>
	public void UpdateClearFlags(ObscuredLong eventSN, int bit_mission)
	{
		if(_dicEventFloorClearMission.ContainsKey(eventSN))
			_dicEventFloorClearMission[eventSN].UpdateClearFlags(P3GlobalDatas._currTowerFloor, bit_mission);
	}

	/// <summary>
	/// 층별 이벤트 미션 카운트 가져오기
	/// </summary>
	/// <returns>The floor clear count.</returns>
	/// <param name="currFloor">Curr floor.</param>
	public int GetEventFloorClearCount(int currFloor)
	{
		// 0 when the current event has no mission manager.
		int clearCount = 0;
		if(_dicEventFloorClearMission.ContainsKey(P3GlobalDatas._currNoticeEvent))
			clearCount = _dicEventFloorClearMission[P3GlobalDatas._currNoticeEvent].GetFloorClearCount(currFloor);
			
		return clearCount;
	}

	/// <summary>
	/// Ignored when the current event has no mission manager yet.
	/// </summary>
	public void SetEventFloorClearCount(int currFloor, int clearCount)
	{
		if(_dicEventFloorClearMission.ContainsKey(P3GlobalDatas._currNoticeEvent))
			_dicEventFloorClearMission[P3GlobalDatas._currNoticeEvent].SetFloorClearCount(currFloor, clearCount);
	}
	/// <summary>
	/// 이벤트 층별 미션 리스트를 받았는지 체크
	/// </summary>
	public void SetReceviedEventFloorList(ObscuredLong eventSN)
	{
		// Does nothing until a mission manager exists for eventSN; IsReceviedEventFloorList,
		// GetEventFloorClearMission and RewardRecvComplete create one for the current event.
		if(_dicEventFloorClearMission.ContainsKey(eventSN))
			_dicEventFloorClearMission[eventSN].bReceviedFloorList = true;
	}

	/// <summary>
	/// 이벤트 층별 미션 리스트를 받지 않은 상황으로 자동 클리어됨 방지
	/// </summary>
	public void ResetReceviedEventFloorList(ObscuredLong eventSN)
	{
		if(_dicEventFloorClearMission.ContainsKey(eventSN))
			_dicEventFloorClearMission[eventSN].bReceviedFloorList = false;
	}

	/// <summary>
	/// 이벤트 층별 미션 리스트를 받았는지 체크
	/// </summary>
	/// <returns><c>true</c>, if recevied event floor list, <c>false</c> otherwise.</returns>
	public bool IsReceviedEventFloorList()
	{
		// When no manager is found, one is created and the method returns false, so the flag
		// starts unset for every new event.
		if(_dicEventFloorClearMission.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return _dicEventFloorClearMission[P3GlobalDatas._currNoticeEvent].bReceviedFloorList;
		else
			_dicEventFloorClearMission.Add(P3GlobalDatas._currNoticeEvent, new P3EventFloorClearMissionMgr());
			return false;
	}

	/// <summary>
	/// Stores the value as given, whether higher or lower than before. GetLastPlayedFloor returns 1
	/// for an event never stored.
	/// </summary>
	public void SetLastPlayedFloor(int maxFloor)
	{
		if(dicEventLastPlayedFloorTableIndex.ContainsKey(P3GlobalDatas._currNoticeEvent))
		    dicEventLastPlayedFloorTableIndex[P3GlobalDatas._currNoticeEvent] = maxFloor;
		else
			dicEventLastPlayedFloorTableIndex.Add(P3GlobalDatas._currNoticeEvent, maxFloor);
	}
	
	public int GetLastPlayedFloor()
	{
		if(dicEventLastPlayedFloorTableIndex.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return dicEventLastPlayedFloorTableIndex[P3GlobalDatas._currNoticeEvent];
		else
			return 1;
	}

	/// <summary>
	/// Only ever raises the stored value; the first call stores whatever is passed. For example,
	/// with 7 stored, passing 5 keeps 7 and passing 9 stores 9.
	/// </summary>
	public void SetEventCleardMaxFloor(int maxFloor)
	{
		if(dicEventClearedMaxFloor.ContainsKey(P3GlobalDatas._currNoticeEvent))
		{
			if(dicEventClearedMaxFloor[P3GlobalDatas._currNoticeEvent] < maxFloor)
				dicEventClearedMaxFloor[P3GlobalDatas._currNoticeEvent] = maxFloor;
		}
		else
			dicEventClearedMaxFloor.Add(P3GlobalDatas._currNoticeEvent, maxFloor);
	}
	
	public int GetEventCleardMaxFloor()
	{
		if(dicEventClearedMaxFloor.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return dicEventClearedMaxFloor[P3GlobalDatas._currNoticeEvent];
		else
			return 1;
	}

	/// <summary>
	/// Creates the event's 65-entry array on first use, then sets the flag at index currTowerFloor.
	/// Flags are never cleared here.
	/// </summary>
	public void SetEventFloorClearFlags(int currTowerFloor)
	{
		if(dicEventFloorClearFlags.ContainsKey(P3GlobalDatas._currNoticeEvent))
		{
			ObscuredBool[] dicSingleFloorClear = dicEventFloorClearFlags[P3GlobalDatas._currNoticeEvent];
			dicSingleFloorClear[currTowerFloor] = true;
		}
		else
		{
			dicEventFloorClearFlags.Add(P3GlobalDatas._currNoticeEvent, new ObscuredBool[65]);
			ObscuredBool[] dicSingleFloorClear = dicEventFloorClearFlags[P3GlobalDatas._currNoticeEvent];
			dicSingleFloorClear[currTowerFloor] = true;
		}
	}
	
	/// <summary>
	/// False when the current event has no flag array yet.
	/// </summary>
	public bool GetEventFloorClear(int currTowerFloor)
	{
		bool eventFloorClear = false;
		if(dicEventFloorClearFlags.ContainsKey(P3GlobalDatas._currNoticeEvent))
		{
			ObscuredBool[] dicSingleFloorClear = dicEventFloorClearFlags[P3GlobalDatas._currNoticeEvent];
			eventFloorClear = dicSingleFloorClear[currTowerFloor];
		}	
		return eventFloorClear;
	}
	
	/// <summary>
	/// Overwrites any earlier value for eventSN.
	/// </summary>
	public void SetEventPT(ObscuredLong eventSN, int eventPT)
	{
		if(dicEventPT.ContainsKey(eventSN))
			dicEventPT[eventSN] = eventPT;
		else
			dicEventPT.Add(eventSN, eventPT);
	}
	
	public ObscuredInt GetEventPT()
	{
		if(dicEventPT.ContainsKey(P3GlobalDatas._currNoticeEvent))
			return dicEventPT[P3GlobalDatas._currNoticeEvent];
		else
			return 0;
	}
	
	/// <summary>
	/// Replaces the list reference that every current-event scan above reads.
	/// </summary>
	public void SetEventInfo(List<EventInfo> eventInfo)
	{
		_EventInfo = eventInfo;
	}
}
