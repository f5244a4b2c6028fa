/*
 * Caches event info entries by serial, and answers reward questions for one event: whether it has
 * rank rewards of a given type, and the list of those rewards sorted by rank_min.
 */
using UnityEngine;
using System.Collections.Generic;
using dralelor;
using CodeStage.AntiCheat.ObscuredTypes;

public class P3EventDungeonRewardMgr : MonoBehaviour {

    EventDungeonRankRewardList reward_list;

    /// <summary>
    /// At most one entry per serial, as Init ensures.
    /// </summary>
    private List<EventInfo> _Event_info_list = new List<EventInfo>();

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// If an event with the same serial is already cached, the new info is ignored and the first
    /// one kept.
    /// </summary>
    public void Init(EventInfo event_info)
    {
        if (_Event_info_list.Find(x => x.sn == event_info.sn) == null)
        {
            _Event_info_list.Add(event_info);
        }
    }
    
    /// <summary>
    /// Orders entries by ascending rank_min. List.Sort is unstable, so entries with equal rank_min
    /// keep no guaranteed order.
    /// </summary>
    private static int CompareEventInfo(EventDungeonRankRewardInfo x, EventDungeonRankRewardInfo y)
	{
		if (x.rank_min < y.rank_min)
			return -1;
		else if (x.rank_min == y.rank_min)
			return 0;
		else
			return 1;
	}
    
    public EventInfo GetInfo(long sn)
    {
        EventInfo info = _Event_info_list.Find(x => x.sn == sn);
        return info;
    }

    public bool IsRankType(long sn, eEventDungeonRankType rankType)
    {
        EventInfo info = _Event_info_list.Find(x => x.sn == sn);
        bool ret = false;
        if (info != null && info.rank_reward_list != null)
        {
            for (int i = 0; i < info.rank_reward_list.list.Count; i++)
            {
                if (info.rank_reward_list.list[i].type == rankType)
                {
                    ret = true;
                    break;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Returns null when the serial is unknown or the event has no rank reward list; otherwise it
    /// returns a new list, possibly empty. A NONE request becomes DUNGEON for TOWER and NORMAL
    /// events; for other types NONE stays and matches only entries typed NONE.
    /// </summary>
    public EventDungeonRankRewardList GetData(long sn, eEventDungeonRankType rankType)
    { 
        EventInfo info = _Event_info_list.Find(x => x.sn == sn);
        EventDungeonRankRewardList list = null;

        if (info != null && info.rank_reward_list != null)
        {
            if (rankType == eEventDungeonRankType.NONE)
            {
                if (info.type == eEventType.TOWER || info.type == eEventType.NORMAL)
                    rankType = eEventDungeonRankType.DUNGEON;
            }
            
            list = new EventDungeonRankRewardList();

            for (int i = 0; i < info.rank_reward_list.list.Count; i++)
            {
                if (info.rank_reward_list.list[i].type == rankType)
                {
                    list.list.Add(info.rank_reward_list.list[i]);
                }
            }
        }

        //sort
        if(list != null && list.list != null)
            list.list.Sort(CompareEventInfo);

        return list;
    }
}
