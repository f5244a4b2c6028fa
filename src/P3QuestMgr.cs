/*
 * Builds the player's quest set from the quest table and tracks its state. Reset makes one quest
 * object per table row, files it into a per-group manager and a by-ID dictionary, and gathers the
 * visible day and week quests into static lookups. LoadLate then rebuilds the derived indexes
 * (open quests by ID, groups by SN) and sets a static flag. The static daily and weekly queries
 * return 0 or null until that flag is set. Server handlers (the NProc_ methods) and gameplay calls
 * then change quest state, progress and rewards through these shared collections.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using dralelor;

[System.Serializable]
public class P3QuestMgr
{
	// 저장안함.
	[System.NonSerialized][JsonIgnore]
	public int iTotalQuestRewardCount;
	
	/// <summary>
	/// Quests keyed by quest ID. This is the only instance field without NonSerialized/JsonIgnore,
	/// so it is what gets saved, and LoadLate restores progress from it.
	/// </summary>
	public Dictionary<int, P3Quest> dicQuest = new Dictionary<int, P3Quest>();

	/// <summary>
	/// The subset of dicQuest that is in the Open state. LoadLate rebuilds it and ChangeQuestState
	/// keeps it up to date; TryUpdateQuestProgress looks only at these quests.
	/// </summary>
	[System.NonSerialized][JsonIgnore]
	public Dictionary<int, P3Quest> dicOpenedQuestByQuestID = new Dictionary<int, P3Quest>();

	// 저장안함.
	[System.NonSerialized][JsonIgnore]
	public int[] aQuestRewardCount = new int[(int)eQuestType.Max];

	/// <summary>
	/// Indexed by the table's group_index. Slot 0 holds a null placeholder because group indices
	/// start at 1, so loops over this list must skip nulls.
	/// </summary>
	[System.NonSerialized][JsonIgnore]
	public List<P3QuestGroupMgr> listQuestGroup = new List<P3QuestGroupMgr>();

	/// <summary>
	/// Keyed by group iSN. Reset gives each group the negative of its index as its SN, so group 3
	/// gets -3. This map is filled only in LoadLate.
	/// </summary>
	[System.NonSerialized][JsonIgnore]
	public Dictionary<long, P3QuestGroupMgr> dicQuestGroupBySN = new Dictionary<long, P3QuestGroupMgr>();

	/// <summary>
	/// Shared by all instances. It guards the static queries and makes LoadLate run once until
	/// Reset clears it.
	/// </summary>
	static bool		_isRunLoadLate = false;

	/// <summary>
	/// Static and shared across instances, so Reset on any instance clears and refills them for
	/// everyone.
	/// </summary>
	static Dictionary<int, P3Quest> _dicDailyQuest = new Dictionary<int, P3Quest>();
	static Dictionary<int, P3Quest> _dicWeeklyQuest = new Dictionary<int, P3Quest>();
	
	public void Reset()
	{
		if (dicQuest.Count > 0)
			dicQuest.Clear();

		listQuestGroup.Clear();

		_dicDailyQuest.Clear();
		_dicWeeklyQuest.Clear();
		_isRunLoadLate	= false;

		// Table rows are 1-based, so the loop runs from 1 to the count inclusive.
		for (int i = 1, iCount = P3TableMgr.Instance.GetCount(eTableType.Quest); i <= iCount; i++)
		{
			P3TIQuest tiQuest  = (P3TIQuest)P3TableMgr.Instance.GetData(eTableType.Quest, i);
			P3Quest addQuest = new P3Quest()
			{
				iTableIndex = tiQuest.index,
				iQuestID = tiQuest.id,
				state = (tiQuest.questType == eQuestType.Day || tiQuest.questType == eQuestType.Week) ? eQuestState.Open : eQuestState.Lock,
				tiQuest = tiQuest,
			};

			// Grows the list until group_index is a valid slot. For example, if the first row has
			// group_index 2, the loop adds null at 0, a group at 1 (SN -1) and a group at 2 (SN
			// -2).
			while (listQuestGroup.Count <= tiQuest.group_index)
			{
				if (listQuestGroup.Count == 0)
				{
					listQuestGroup.Add(null); // group index 는 1 부터
				}
				else
				{
					P3QuestGroupMgr questGroupMgr = new P3QuestGroupMgr();
					questGroupMgr.iSN = listQuestGroup.Count * -1;
					questGroupMgr.iGroupIndex = listQuestGroup.Count;
					listQuestGroup.Add(questGroupMgr);
				}
			}

			listQuestGroup[tiQuest.group_index].Insert(tiQuest.group_seq, addQuest);
			// Dictionary.Add throws if two table rows share a quest ID.
			dicQuest.Add(addQuest.iQuestID, addQuest);

			// Rows with hide equal to 1 stay in dicQuest but are left out of the static lookups,
			// so the daily and weekly counts ignore them.
			if(tiQuest.type == (int)eQuestType.Day && tiQuest.hide != 1)
			{
				_dicDailyQuest.Add(addQuest.iQuestID, addQuest);
			}
			else if(tiQuest.type == (int)eQuestType.Week && tiQuest.hide != 1)
			{
				_dicWeeklyQuest.Add(addQuest.iQuestID, addQuest);
			}
		}
	}

	/// <summary>
	/// Returns the first visible daily quest, in dictionary order, that has the DailyComplete
	/// requirement and whose req_func_value3 equals the current week index. It returns null before
	/// LoadLate or when nothing matches.
	/// </summary>
	public static P3Quest GetDailyQuestComplete()
	{
		if(_isRunLoadLate == false)
			return null;
		
		P3Quest resultQuest	= null;
		
		foreach(KeyValuePair<int, P3Quest> kv in _dicDailyQuest)
		{
			P3Quest quest = kv.Value;
			if(quest == null) continue;
			
			if(quest.tiQuest.req_func == (int)eQuestReqType.DailyComplete && quest.tiQuest.req_func_value3 == P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex)
			{
				resultQuest = quest;
				break;
			}
		}
		
		return resultQuest;
	}
	
	/// <summary>
	/// With the default argument the DailyComplete quest itself is left out: five visible daily
	/// quests including one DailyComplete give 4, or 5 when false is passed.
	/// </summary>
	public static int GetTotalDailyQuestCount(bool bExceptDailyCompleteQuest = true)
	{
		if(_isRunLoadLate == false)
			return 0;
		
		int totalCount	= 0;
		
		foreach(KeyValuePair<int, P3Quest> kv in _dicDailyQuest)
		{
			P3Quest quest = kv.Value;
			if(quest == null) continue;
			
			if(false == bExceptDailyCompleteQuest || quest.tiQuest.req_func != (int)eQuestReqType.DailyComplete )
				totalCount += 1;

		}
		
		return totalCount;
	}
	
	public static int GetCompleteDailyQuestCount(bool bExceptDailyCompleteQuest = true)
	{
		if(_isRunLoadLate == false)
			return 0;
		
		int completeCount	= 0;
		
		foreach(KeyValuePair<int, P3Quest> kv in _dicDailyQuest)
		{
			P3Quest quest = kv.Value;
			if(quest == null) continue;
			
			// Both Complete and RewardComplete count as done, so claiming a reward does not lower
			// this count.
			if(quest.state == eQuestState.Complete || quest.state == eQuestState.RewardComplete)
			{
				if(false == bExceptDailyCompleteQuest || quest.tiQuest.req_func != (int)eQuestReqType.DailyComplete )
				{
					completeCount += 1;
				}
			}
		}
		
		return completeCount;
	}
	/// <summary>
	/// Unlike the daily version, there is no week-index check; the first WeeklyComplete quest found
	/// is returned.
	/// </summary>
	public static P3Quest GetWeeklyQuestComplete()
	{
		if(_isRunLoadLate == false)
			return null;
		
		P3Quest resultQuest	= null;
		
		foreach(KeyValuePair<int, P3Quest> kv in _dicWeeklyQuest)
		{
			P3Quest quest = kv.Value;
			if(quest == null) continue;
			
			if(quest.tiQuest.req_func == (int)eQuestReqType.WeeklyComplete)
			{
				resultQuest = quest;
				break;
			}
		}
		
		return resultQuest;
	}
	public static int GetTotalWeeklyQuestCount(bool bExceptWeeklyCompleteQuest = true)
	{
		if(_isRunLoadLate == false)
			return 0;
		
		int totalCount	= 0;
		
		foreach(KeyValuePair<int, P3Quest> kv in _dicWeeklyQuest)
		{
			P3Quest quest = kv.Value;
			if(quest == null) continue;
			
			if(false == bExceptWeeklyCompleteQuest || quest.tiQuest.req_func != (int)eQuestReqType.WeeklyComplete )
				totalCount += 1;
		}
		
		return totalCount;
	}
	
	public static int GetCompleteWeeklyQuestCount(bool bExceptWeeklyCompleteQuest = true)
	{
		if(_isRunLoadLate == false)
			return 0;
		
		int completeCount	= 0;
		
		foreach(KeyValuePair<int, P3Quest> kv in _dicWeeklyQuest)
		{
			P3Quest quest = kv.Value;
			if(quest == null) continue;
			
			if(false == bExceptWeeklyCompleteQuest || quest.tiQuest.req_func != (int)eQuestReqType.WeeklyComplete )
			{
				if(quest.state == eQuestState.Complete || quest.state == eQuestState.RewardComplete)
				{
					completeCount += 1;
				}
			}
		}
		
		return completeCount;
	}
	
	public void UpdateRewardCount()
	{
		iTotalQuestRewardCount = 0;
		// Starts at index 1, so slot 0 of aQuestRewardCount is not cleared here.
		for (int i = 1; i < (int)eQuestType.Max; i++)
		{
			aQuestRewardCount[i] = 0;
		}

		Dictionary<int, P3Quest>.ValueCollection values = dicQuest.Values;
		foreach (P3Quest quest in values)
		{
			if (quest == null)
			{
				return;
			}

			// Counts only quests that are finished but not yet rewarded and are not hidden. Each
			// is tallied under its questType and in the total.
			if (quest.state == eQuestState.Complete && quest.tiQuest.hide == 0)
			{
				aQuestRewardCount[(int)quest.tiQuest.questType]++;
				iTotalQuestRewardCount++;
			}
		}
	}
	
	// quest simple 로 부터 설정.
	public void NProc_SetQuestSimple(QuestSimple qs, bool bShowCompleteNoty = false)
	{
		// A group index that is past the end of the list is logged and ignored.
		if( listQuestGroup.Count <= qs.group_index )
		{
			Debug.Log("@@@ NProc_SetQuestSimple. listQuestGroup not found. " + qs.group_index);
			return;
		}

		P3QuestGroupMgr questGroup = listQuestGroup[qs.group_index];
		questGroup.NProc_SetQuestSimple(qs, bShowCompleteNoty);
	}

	public void NProc_SetRewardCompletedQuest(int iRewardCompletedQuestID)
	{
		P3Quest quest = null;
		if (dicQuest.TryGetValue(iRewardCompletedQuestID, out quest) == false)
		{
			Debug.Log("@@@ NProc_SetRewardCompletedQuest. quest not found. " + iRewardCompletedQuestID);
			return;
		}

		// Sets the state directly, without ChangeState, without paying rewards and without
		// touching dicOpenedQuestByQuestID.
		quest.state = eQuestState.RewardComplete;
	}

	public void LoadLate()
	{
		if(_isRunLoadLate) return;

		// After loading, only dicQuest comes back, so listQuestGroup is empty. In that case the
		// saved quests are copied, Reset rebuilds everything from the table, and the saved state
		// and progress are copied onto the new objects. Saved IDs that are not in the table are
		// dropped. The progress item array is shared by reference, not duplicated.
		if(this.dicQuest.Count == 0 || listQuestGroup.Count == 0)
		{
			Dictionary<int, P3Quest> dicRestored = new Dictionary<int, P3Quest>(this.dicQuest);
			this.Reset();
			foreach (P3Quest restored in dicRestored.Values)
			{
				P3Quest quest;
				if (this.dicQuest.TryGetValue(restored.iQuestID, out quest))
				{
					quest.state = restored.state;
					quest.iProgressMonsterCount = restored.iProgressMonsterCount;
					quest.aProgressItemCount = restored.aProgressItemCount;
					quest.iProgressReqFuncCount = restored.iProgressReqFuncCount;
				}
			}
		}
		
		dicOpenedQuestByQuestID.Clear();
		Dictionary<int,P3Quest>.ValueCollection values = dicQuest.Values;
		foreach (P3Quest quest in values)
		{
			// Quests with table index 0 are skipped, so they never enter the open index.
			if (quest.iTableIndex == 0) // 0 이면 초기화 해줘서 여기서 체크.
				continue;

			if (null == quest.tiQuest)
			{
				// Reloads the table row when it is missing, for example on a quest object created
				// from saved data.
				quest.tiQuest = (P3TIQuest)P3TableMgr.Instance.GetData(eTableType.Quest, quest.iTableIndex);
			}

			// The ContainsKey check prevents a duplicate-key exception if two entries share a
			// quest ID.
			if (quest.state == eQuestState.Open && !dicOpenedQuestByQuestID.ContainsKey(quest.iQuestID))
			{
				dicOpenedQuestByQuestID.Add(quest.iQuestID, quest);
			}
		}


		dicQuestGroupBySN.Clear();
		foreach (P3QuestGroupMgr questGroup in listQuestGroup)
		{
			if (questGroup == null)
				continue;

			// Add throws if two groups have the same iSN.
			dicQuestGroupBySN.Add(questGroup.iSN, questGroup);
		}

		_isRunLoadLate = true;
	}

	public P3Quest GetQuestByQuestID(int iQuestID)
	{
		P3Quest quest = null;
		dicQuest.TryGetValue(iQuestID, out quest);
		return quest;
	}
	
	public P3Quest GetQuestByGroupInfo(long iGroupSN, int iGroupSeq)
	{
		if (!dicQuestGroupBySN.ContainsKey(iGroupSN))
			return null;


		// Returns null for an unknown SN; iGroupSeq is used as a position in the group's quest
		// list.
		return dicQuestGroupBySN[iGroupSN].listQuestOnGroup[iGroupSeq];
	}

	public bool IsCompletedQuest(int iQuestID)
	{
		P3Quest quest = GetQuestByQuestID(iQuestID);

		// Returns true only for Complete. A quest already at RewardComplete returns false.
		if (quest != null && quest.state == eQuestState.Complete)
			return true;

		return false;
	}		

	public bool TryQuestOpenByQuestID(int iQuestID, ref P3Quest quest)
	{
		P3Quest getQuest = GetQuestByQuestID(iQuestID);
		if (getQuest == null)
			return false;

		// Succeeds only for a Locked quest. The state is not changed here; the caller receives the
		// quest and opens it.
		if ((int)getQuest.state != (int)eQuestState.Lock)
			return false;

		quest = getQuest;
		
		return true;
	}

	public bool TryScenarioQuestOpenByQuestIDAndUserLevel(int iScenarioQuestID, int iUserLevel, ref P3Quest quest)
	{
		P3Quest getQuest = GetQuestByQuestID(iScenarioQuestID);
		// Requires a Locked quest of Scenario type whose required level the user has reached.
		if (getQuest == null || (int)getQuest.state != (int)eQuestState.Lock || (int)getQuest.tiQuest.questType != (int)eQuestType.Scenario)
		{
			return false;			
		}

		if (iUserLevel < getQuest.tiQuest.requere_lv)
			return false;

		quest = getQuest;
		
		return true;
	}

	// 현재 유저 레벨로 시나리오 퀘스트를 얻어옴
	public bool TryScenarioQuestOpenByUserLevel(int iUserLevel, ref P3Quest quest)
	{
		Dictionary<int,P3Quest>.ValueCollection values = dicQuest.Values;
		foreach (P3Quest questValue in values)
		{
			if ((int)questValue.state != (int)eQuestState.Lock || (int)questValue.tiQuest.questType != (int)eQuestType.Scenario)
			{				
				continue;
			}

			// A requere_lv of 0 never qualifies. At user level 10, a quest needing level 8
			// qualifies. The first qualifying quest in dictionary order is returned.
			if (questValue.tiQuest.requere_lv > 0 && questValue.tiQuest.requere_lv <= iUserLevel)
			{

				quest = questValue;
				return true;
			}
		}			

		return false;
	}

	/// <summary>
	/// Changes the state of the quest.
	/// </summary>
	/// <param name="iQuestID">I quest identifier.</param>
	/// <param name="nextState">Next state.</param>
	public bool ChangeQuestState(int iQuestID, eQuestState nextState)
	{
		return ChangeQuestState(GetQuestByQuestID(iQuestID), nextState);
	}

	public bool ChangeQuestState(P3Quest quest, eQuestState nextState)
	{
		if (quest == null)
			return false;

		// The open index changes only if ChangeState accepts the move. Opening uses Add, which
		// throws if the ID is already indexed; states other than Open and Complete leave the index
		// as it is.
		if (quest.ChangeState(nextState))
		{
			if ((int)nextState == (int)eQuestState.Open)
				dicOpenedQuestByQuestID.Add(quest.iQuestID, quest);
			else if ((int)nextState == (int)eQuestState.Complete)
				dicOpenedQuestByQuestID.Remove(quest.iQuestID);

		}

		// Returns true for any non-null quest, even when ChangeState refused the move.
		return true;
	}

	public bool GetQuestReward(int iQuestID)
	{
		return GetQuestReward(GetQuestByQuestID(iQuestID));
	}
	
	// 완료 퀘스트의 보상을 받는다 (소모품 or 대체품을 수령한다)
	public bool GetQuestReward(P3Quest quest)
	{
		if (quest == null)
			return false;

		// Only Complete quests pay out. After the state moves to RewardComplete, a repeat call
		// returns false.
		if (quest.state != eQuestState.Complete)
			return false;

		if (quest.tiQuest.reward_gold > 0)
		{
			P3GameMgr.Instance.iGold += quest.tiQuest.reward_gold;

			P3GlobalDatas.UpdateGold();
		}

		if (quest.tiQuest.reward_jewel > 0)
		{
			P3GameMgr.Instance.iJewel += quest.tiQuest.reward_jewel;

			P3GlobalDatas.UpdateJewel();
		}

		if (quest.tiQuest.reward_dp > 0)
		{
			// DP is set through UpdateDP with the summed total, not added directly like gold and
			// jewels.
			P3GameMgr.Instance.UpdateDP(P3GameMgr.Instance.iDP + quest.tiQuest.reward_dp);
		}

		if (quest.tiQuest.reward_user_exp > 0)
		{
			P3GameMgr.Instance.account.AddUserExp(quest.tiQuest.reward_user_exp);
			P3GlobalEventMgr.Instance.CheckUserLevelUp(null, null);
		}

		// 퀘스트로 영웅을 보상으로 주는 경우는 궁극의 타워 Tier1 퀘스트(닥터 랭스 영입 미션) 외에는 없다
		if (quest.tiQuest.reward_hero_id > 0)
		{						
			// Sends one letter per reward_hero_count, then refreshes the letter display once.
			for (int i=0 ; i < quest.tiQuest.reward_hero_count; ++i)
			{
				P3Letter letter = new P3Letter();								
				letter.SetInfoForHeroByGM(quest.tiQuest.reward_hero_id);

				P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
			}

			P3GlobalDatas.UpdateLetter();
		}

		if (quest.tiQuest.reward_item_index > 0)
		{
			P3TIItem tiItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, quest.tiQuest.reward_item_index);

			// item_type is passed through Util.Decrypt before being cast to the item enum.
			eItemType itemType = (eItemType)Util.Decrypt(tiItem.item_type);
			switch (itemType)
			{
				case eItemType.Element:
					{
						eElement elementType = Util.GetElementTypeByItemIndex(tiItem.index);
						// A result of Max means the item index has no element slot, so nothing is
						// added.
						if (elementType != eElement.Max)
							P3GameMgr.Instance.aElements[(int)elementType] += quest.tiQuest.reward_item_count;
					}
					break;

				case eItemType.Material:
					{
						eMaterialType materialType = Util.GetMaterialTypeByItemIndex(tiItem.index);
						if (materialType != eMaterialType.Max)
							P3GameMgr.Instance.aMaterials[(int)materialType] += quest.tiQuest.reward_item_count;
					}
					break;

				default:
					{
						P3Item item = new P3Item();
						item.Set(quest.tiQuest.reward_item_index, 0, quest.tiQuest.reward_item_count);
						P3GameMgr.Instance.invenMgr.AddItem(item);
					}
					break;
			}
		}

		// Uses ChangeState directly, so the open index is not touched and a refused change still
		// returns true.
		quest.ChangeState(eQuestState.RewardComplete);
		return true;
	}

	/// <summary>
	/// Tries the update quest progress.<br/>
	/// 진행도에 해당하는 퀘스트를 찾아서 값을 업데이트 한다<br/>
	/// </summary>
	/// <param name="questReqType">Quest requirement type.</param>
	/// <param name="iValue1">I value1.</param>
	/// <param name="iValue2">I value2.</param>
	/// <returns></returns>
	public bool TryUpdateQuestProgress(eQuestReqType questReqType, int iValue1, int iValue2, ref List<P3Quest> listUpdatedQuest)
	{
		// Only open quests are checked. The list is appended to, not cleared, so the result is
		// also true if the caller passed a non-empty list.
		foreach (P3Quest quest in dicOpenedQuestByQuestID.Values)
		{
			if (quest.TryUpdateQuestProgress(questReqType, iValue1, iValue2))
			{
				listUpdatedQuest.Add(quest);
			}
		}

		if (listUpdatedQuest.Count > 0)
			return true;

		return false;
	}

	public void NProc_ResetQuest(int iQusetID)
	{
		P3Quest quest = null;
		if (dicQuest.TryGetValue(iQusetID, out quest))
		{
			quest.Reset();
		}
		else
		{
			Debug.Log("@@@ NProc_ResetQuest. " + iQusetID);
		}
	}

	public void NProc_ResetQuestByGroupIndex(int iQuestGroupIndex)
	{
		// Index 0 is the null placeholder and indices past the end have no group, so both are
		// logged and rejected.
		if (iQuestGroupIndex <= 0 || iQuestGroupIndex >= listQuestGroup.Count)
		{
			Debug.Log("@@@ NProc_ResetQuestByGroupIndex. " + iQuestGroupIndex);
			return;
		}


		P3QuestGroupMgr questGroup = listQuestGroup[iQuestGroupIndex];
		questGroup.ResetAllQuest();
	}

	public P3Quest GetQuestForClearChapter(eTowerType towerType, int iChapterFirstFloorIndex, int iChapterLastFloorIndex, int iWeekIndex)
	{
		P3Quest quest = null;

		int iQuestID = 0;
		// Scans the table rather than dicQuest and takes the first row that matches. For tower
		// types other than the three listed, req_func is not filtered. With no match, iQuestID
		// stays 0 and the lookup below normally yields null.
		for (int i = 1, iCount = P3TableMgr.Instance.GetCount(eTableType.Quest); i <= iCount; i++)
		{
			P3TIQuest tiQuest  = (P3TIQuest)P3TableMgr.Instance.GetData(eTableType.Quest, i);

			switch(towerType)
			{
			case eTowerType.Elite:
				if(tiQuest.req_func != (int)eQuestReqType.EliteChapterClearFirstComplete)
					continue;
				break;
			case eTowerType.Week:
				if(tiQuest.req_func != (int)eQuestReqType.WeekChapterClearFirstComplete)
					continue;
				break;
			case eTowerType.Element:
				if(tiQuest.req_func != (int)eQuestReqType.ElementChapterClearFirstComplete)
					continue;
				break;
			default:
				break;
			}

			if (tiQuest.req_func_value1 != iChapterFirstFloorIndex || 
				tiQuest.req_func_value2 != iChapterLastFloorIndex)
			{
				continue;
			}

			if (tiQuest.req_func_value3 != iWeekIndex)
				continue;
			
			iQuestID = tiQuest.id;
			break;
		}

		dicQuest.TryGetValue(iQuestID, out quest);
		return quest;
	}
	
	public P3Quest GetQuestForClearChapterAllMission(eTowerType towerType, int iChapterIndex, int iWeekIndex)
	{
		P3Quest quest = null;

		int iQuestID = 0;
		for (int i = 1, iCount = P3TableMgr.Instance.GetCount(eTableType.Quest); i <= iCount; i++)
		{
			P3TIQuest tiQuest  = (P3TIQuest)P3TableMgr.Instance.GetData(eTableType.Quest, i);
			
			switch(towerType)
			{
			case eTowerType.Elite:
				if(tiQuest.req_func != (int)eQuestReqType.EliteChapterClearAllMissionComplete)
					continue;
				break;
			case eTowerType.Week:
				if(tiQuest.req_func != (int)eQuestReqType.WeekChapterClearAllMissionComplete)
					continue;
				break;
			case eTowerType.Element:
				if(tiQuest.req_func != (int)eQuestReqType.ElementChapterClearAllMissionComplete)
					continue;
				break;
			default:
				break;
			}
			
			// The chapter index must match both values. Chapter 4 matches only rows where
			// req_func_value1 and req_func_value2 are both 4, and the week index must also match.
			if (tiQuest.req_func_value1 != iChapterIndex || 
			    tiQuest.req_func_value2 != iChapterIndex)
			{
				continue;
			}
			
			if (tiQuest.req_func_value3 != iWeekIndex)
				continue;
			
			iQuestID = tiQuest.id;
			break;
		}
		
		dicQuest.TryGetValue(iQuestID, out quest);
		return quest;
	}
}
