/// <summary>
/// Shows one PvP league's entry: its name, minimum rating score, up to three reward icons and, when
/// there is one, a friend ranked in that league. Init stores the league row and redraws these parts
/// in turn. Reward icons come from a shared prefab pool, and OnDisable returns them to it, so the
/// slots are empty again before the next Init.
/// </summary>
public class UIPVPLeagueRewardListObjMgr : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject         goPVPRewardListRoot;
	/// <summary>
	/// Index 0 is unused, leaving at most three reward slots (1 to 3).
	/// </summary>
	public UIBattleRewardListObjMgr[]     aScriptUIBattleRewardListObjMgr = new UIBattleRewardListObjMgr[4];
	
	public UnityEngine.GameObject         goFriendRoot;
	public UIFriendIconMgr                scriptUIFriendIconMgr;
	public UILabel                        labelFriendName;
	
	public UILabel                        labelPVPLeagueName;
	public UILabel                        labelPVPRatingScore;
	
	private P3TIPVPLeague _tiPVPLeague;
	private P3Friend      _friend;
	
	private void OnDisable()
	{
		// Each slot is handed back to the pool and cleared, so the next Init takes fresh objects
		// from the pool.
		for(int i=1 ; i<aScriptUIBattleRewardListObjMgr.Length ; i++)
		{
			if(aScriptUIBattleRewardListObjMgr[i] != null)
			{
				aScriptUIBattleRewardListObjMgr[i].UpdateBG(true);
				
				// 5. reuse..
				P3PrefabMemoryPoolMgr.SetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj, aScriptUIBattleRewardListObjMgr[i].gameObject);		
				// Clearing the reference stops this row from using an object that the pool may
				// give to someone else.
				aScriptUIBattleRewardListObjMgr[i] = null;
			}
		}
	}
	
	public void Init(P3TIPVPLeague tiPVPLeague)
	{
		_tiPVPLeague = tiPVPLeague;
		
		UpdatePVPLeagueInfo();
		
		// 리워드..		
		UpdatePVPLeagueReward();
		
		// 친구..
		UpdateFriendInfo();
	}
	
	// 리그 정보..
	private void UpdatePVPLeagueInfo()
	{
		labelPVPLeagueName.text = _tiPVPLeague.NSL_name();
		labelPVPRatingScore.text = _tiPVPLeague.min_rs.ToString();
	}
	
	private void UpdateFriendInfo()
	{
		// Looks up a friend ranked in this league by grade and sub-grade; the friend area is shown
		// only when one is found.
		_friend = P3GameMgr.Instance.friendListMgr.GetPVPRankerInLeague((dralelor.ePvPLeague)_tiPVPLeague.grade, _tiPVPLeague.sub_grade);
		
		if(_friend != null)
		{						
			if(goFriendRoot.activeSelf == false)
			{
				goFriendRoot.SetActive(true);
			}

			// The friend icon is created only once and is reused when Init is called again.
			if(scriptUIFriendIconMgr == null)
			{
				scriptUIFriendIconMgr = Util.AddPrefabsObject("UI/prefFriendIcon", goFriendRoot.transform).GetComponent<UIFriendIconMgr>();
			}
			// icon
			scriptUIFriendIconMgr.Init(_friend);

			// 닉네임..
			labelFriendName.text = _friend.strUserNick;
		}
		else
		{
			if(goFriendRoot.activeSelf == true)
			{
				goFriendRoot.SetActive(false);
			}
		}
	}
	
	private void UpdatePVPLeagueReward()
	{
		// reward..
		int iCurrSlotIndex = 0;
		
		if(_tiPVPLeague != null)
		{
			P3TIItemDrop tiItemDrop = null;
			
			// Drop table rows are read by index from 1 up to the row count.
			int iCount = P3TableMgr.Instance.GetCount(eTableType.ItemDrop);
			
			for(int i=1 ; i<=iCount ; i++)
			{
				tiItemDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, i);
				
				// Every drop row whose group matches the league's reward index becomes a reward,
				// except rows with a rate of 0.
				if(_tiPVPLeague.reward_index == tiItemDrop.drop_group_index)
				{
					if(tiItemDrop.drop_group_rate == 0)
					{
						continue;
					}
					
					// reward..
					iCurrSlotIndex++;
					
					// A fourth matching row would pass the last slot, so the scan stops there with
					// a log message.
					if(iCurrSlotIndex >= aScriptUIBattleRewardListObjMgr.Length)
					{
						UnityEngine.Debug.Log("@@@ UpdatePVPLeagueReward. iCurrSlotIndex >= aScriptRewardMgr.Length");
						break;
					}
					
					// 5. prefab instance..
					if(aScriptUIBattleRewardListObjMgr[iCurrSlotIndex] == null)
					{
						UnityEngine.GameObject rewardObj = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj, goPVPRewardListRoot.transform);
						// Slots are placed 110 units apart; slot 3 sits at x = 220.
						rewardObj.transform.localPosition = new UnityEngine.Vector3(110 * (iCurrSlotIndex-1), 0, 0);
						aScriptUIBattleRewardListObjMgr[iCurrSlotIndex] = rewardObj.GetComponent<UIBattleRewardListObjMgr>();
					}
					
					// 6. 정보 갱신..
					aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].Init(tiItemDrop, true);
					// UpdateBG(false) is the call Init makes here; OnDisable calls UpdateBG(true)
					// before the icon goes back to the pool.
					aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].UpdateBG(false);
				}
			}		
		}
	}
}
