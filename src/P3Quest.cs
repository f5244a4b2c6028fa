/*
 * Keeps one quest's saved state and progress counters, and judges them against its table row
 * (tiQuest) to tell whether each requirement is met, to build the progress text for the UI, and to
 * pick a floor or dungeon to send the player to. Game events reach a quest through
 * TryUpdateQuestProgress, which only counts while the quest is Open, and ChangeState moves it
 * forward one step at a time. P3QuestGroupMgr holds the quests of one group by their 1-based
 * sequence and overwrites their progress and state from a server QuestSimple snapshot. tiQuest and
 * questGroupMgr are not serialized, so they must be attached again after loading before most
 * methods are called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json;

[Serializable]
public class P3Quest
{
	#region save variables
	
	/// <summary>
	/// Only the fields in this region go into saved data; the table row and group link below are
	/// left out of both Unity and JSON serialization.
	/// </summary>
	public int iTableIndex; // Table Index
	public int iQuestID;
	public eQuestState state; // 퀘스트 수행 상태 (Open, Complete, RewardComplete)
	public int iProgressMonsterCount; // 퀘스트 보상 조건 진도 (Summon Monster)
	/// <summary>
	/// Seven slots so that indices 1 to 6 line up with tiQuest.aReqItemTypes and aReqItemCounts;
	/// this class only reads and writes those six.
	/// </summary>
	public int[] aProgressItemCount;  // 퀘스트 보상 조건 진도 (Item Count)
	public int iProgressReqFuncCount; // 퀘스트 보상 조건 진도 (Req Func)
	
	#endregion

	#region no save variables	
	
	[System.NonSerialized,JsonIgnore]
	public P3TIQuest	tiQuest;	
	
	[System.NonSerialized,JsonIgnore]
	public P3QuestGroupMgr questGroupMgr;
	
	#endregion
	
	public P3Quest()
	{
		// Allocated here so a quest built by the constructor or filled by deserialization always
		// has the array that Reset, ChangeState and the server snapshot index into.
		aProgressItemCount = new int[7];
	}
	
	/// <summary>
	/// Puts the quest back to Open with all progress cleared, with no check of the current state,
	/// unlike ChangeState.
	/// </summary>
	public void Reset()
	{
		this.state = eQuestState.Open;
		this.iProgressMonsterCount = 0;
		// The loop starts one past eMaterialType._None, while ChangeState's Open branch starts at
		// eMaterialType._None itself.
		for (int i = (int)eMaterialType._None+1; i < this.aProgressItemCount.Length; ++i)
		{
			this.aProgressItemCount[i] = 0;
		}
		this.iProgressReqFuncCount = 0;				
	}

	public void LoadLate(P3QuestGroupMgr questGroupMgr)
	{
		this.questGroupMgr = questGroupMgr;
	}
	
	/// <summary>
	/// Allows only forward steps: _None to Open, Open to Complete, Complete to RewardComplete. Any
	/// other request, including asking for the state the quest is already in, returns false and
	/// changes nothing.
	/// </summary>
	public bool ChangeState(eQuestState nextState)
	{		
		switch (nextState)
		{
		case eQuestState.Open:
			{
				if (this.state != eQuestState._None)
					return false;

				this.state = eQuestState.Open;				
				this.iProgressMonsterCount = 0;
				for (int i = (int)eMaterialType._None; i < this.aProgressItemCount.Length; ++i)
				{
					this.aProgressItemCount[i] = 0;
				}
				this.iProgressReqFuncCount = 0;	
			}
			break;

		case eQuestState.Complete:
			{
				if (this.state != eQuestState.Open)
					return false;
				
				this.state = eQuestState.Complete;
				
				// A quest with no reward skips the Complete step and lands straight on
				// RewardComplete, so the caller still gets true but will see the later state.
				if (this.tiQuest.IsHaveReward() == false)
					this.state = eQuestState.RewardComplete;
			}
			break;

		case eQuestState.RewardComplete:
			{
				if (this.state != eQuestState.Complete)
					return false;
				
				this.state = eQuestState.RewardComplete;
			}
			break;

		default:
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Builds one text segment per requirement the table row uses, in a fixed order: tower floor,
	/// monster, item slots 1 to 6, then the function requirement. fProgressValue is written by
	/// every segment, so the caller ends up with the ratio of the last requirement listed.
	/// </summary>
	public string GetReqConditionString(ref float fProgressValue)
	{	
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		if (this.tiQuest.req_pt_number > 0)
		{
			bool isComplete = IsReqComplete(eQuestReqType.NormalTowerClear);
			
			// Met requirements are wrapped in the [0000FF] ... [-] colour markup; unmet ones are
			// left in the default colour.
			if(isComplete)
				sb.Append("[0000FF]");
			
			sb.AppendFormat("{0} ", this.GetProgressString(eQuestReqType.NormalTowerClear, ref fProgressValue));
			sb.AppendFormat(this.tiQuest.NSL_name());
			
			if(isComplete)
				sb.Append("[-]");
		}

		if (this.tiQuest.req_monster > 0)
		{
			bool isComplete = IsReqComplete(eQuestReqType.KillMonster);
			
			if(isComplete)
				sb.Append("[0000FF]");
			
			sb.AppendFormat("{0} ", this.GetProgressString(eQuestReqType.KillMonster, ref fProgressValue));
			sb.AppendFormat(this.tiQuest.NSL_name());
			
			if(isComplete)
				sb.Append("[-]");
		}
		
		// Slots 1 to 6 only; a slot whose item type is 0 or less is treated as unused.
		for (int i = 1; i <= 6; ++i)
		{
			if (this.tiQuest.aReqItemTypes[i] > 0)
		    {
				bool isComplete = IsReqComplete(eQuestReqType.ItemCount, i);
				
				if(isComplete)
					sb.Append("[0000FF]");
				
				sb.AppendFormat("{0} ", this.GetProgressString(eQuestReqType.ItemCount, ref fProgressValue, i));
				sb.AppendFormat(this.tiQuest.NSL_name());
								
				if(isComplete)
					sb.Append("[-]");
			}
		}
		
		if (this.tiQuest.req_func > 0)
		{
			// req_func is read directly as an eQuestReqType value, so the table's number must
			// match the enum's numbering.
			eQuestReqType eReqType = (eQuestReqType)(this.tiQuest.req_func);

			bool isComplete = IsReqComplete(eReqType);
				
			if(isComplete)
				sb.Append("[0000FF]");
			
			sb.AppendFormat("{0} ", this.GetProgressString(eReqType, ref fProgressValue));
			sb.AppendFormat(this.tiQuest.NSL_name());	
			
			if(isComplete)
				sb.Append("[-]");
		}
		
		return sb.ToString();
	}
	
	/// <summary>
	/// Picks the current and required counts for one requirement, clamps the current count to the
	/// required one and reports the ratio. Example: 7 kills against 5 required gives "(5/5)" and a
	/// ratio of 1. A required count of 0 gives a ratio of 0. A type with no case here returns
	/// "(?/?)" and leaves fProgressValue unchanged.
	/// </summary>
	string GetProgressString(eQuestReqType questReqType, ref float fProgressValue, int iReqItemArrayIndex = 0)  
	{
		bool isSucceed = true;
		int curValue = 0;
		int reqValue = 0;
		
		switch (questReqType)
		{
		case eQuestReqType.KillMonster:
			{
				curValue = this.iProgressMonsterCount;
				reqValue = this.tiQuest.req_monster_count;				
			}
			break;
			
		case eQuestReqType.ItemCount:
			{
				int reqItemType = this.tiQuest.aReqItemTypes[iReqItemArrayIndex];
				int reqItemCount = this.tiQuest.aReqItemCounts[iReqItemArrayIndex];
				
				// Quests that are not daily or weekly read the live inventory, so items spent
				// later lower the shown progress; daily and weekly quests use the counts stored on
				// the quest.
				if (this.IsCheckItemCountOnInven())
				{
					if (P3GameMgr.Instance.invenMgr.isElementItem(reqItemType))
					{
						eElement eEle = Util.GetElementTypeByItemIndex(reqItemType);
						
						curValue = (int) P3GameMgr.Instance.aElements[(int)eEle];
						reqValue = reqItemCount;
					}
					else if (P3GameMgr.Instance.invenMgr.isMaterialItem(reqItemType))
					{
						eMaterialType eMetarial = Util.GetMaterialTypeByItemIndex(reqItemType);
						
						curValue = (int) P3GameMgr.Instance.aMaterials[(int)eMetarial];
						reqValue = reqItemCount;
					}
					else
					{
						int remainItemCount = P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount(reqItemType);
					
						curValue = remainItemCount;
						reqValue = reqItemCount;					
					}
				} 
				else
				{
					curValue = this.aProgressItemCount[iReqItemArrayIndex];
					reqValue = reqItemCount;
				}
			}
			break;
			
		case eQuestReqType.NormalTowerClear:
			{
				// Index 1 of aClearedMaxFloor is the one compared against req_pt_number for the
				// normal tower here and in IsReqComplete.
				curValue = (int) P3GameMgr.Instance.aClearedMaxFloor[1];
				reqValue = this.tiQuest.req_pt_number;				
			}
			break;			
		
		case eQuestReqType.GetTresureBox:
		case eQuestReqType.AddFriend:
		case eQuestReqType.SendDPToFriend: 
		case eQuestReqType.Login: 
		case eQuestReqType.BattleWin: 
		case eQuestReqType.Battle: 
		case eQuestReqType.HeroLevelMax: 
		case eQuestReqType.CollectNewHero: 
		case eQuestReqType.SuperMonster:
		case eQuestReqType.PVP:
			{
				curValue = this.iProgressReqFuncCount;
				reqValue = this.tiQuest.req_func_value1;
			}
			break;

		case eQuestReqType.GetItem: 
			{
				curValue = this.iProgressReqFuncCount;
				reqValue = this.tiQuest.req_func_value2;
			}
			break;
			
		case eQuestReqType.HeroSummon:
		case eQuestReqType.HeroLevelUp: 
		case eQuestReqType.HeroEnchant: 
			{
				curValue = this.iProgressReqFuncCount;
				reqValue = this.tiQuest.req_func_value3;
			}
			break;
			
		case eQuestReqType.UseSkillSlot1: 
		case eQuestReqType.UseSkillSlot2: 
		case eQuestReqType.HeroEvolution:
			{
				curValue = this.iProgressReqFuncCount;
				// These requirements are met by a single occurrence, so the target is fixed at 1
				// instead of read from the table.
				reqValue = 1;
			}
			break;

		case eQuestReqType.AllDailyQuestComplete:
			{
				curValue = P3QuestMgr.GetCompleteDailyQuestCount(true);
				reqValue = P3QuestMgr.GetTotalDailyQuestCount(true);
			}
			break;

		case eQuestReqType.AllWeeklyQuestComplete:
			{
				curValue = P3QuestMgr.GetCompleteWeeklyQuestCount(true);
				reqValue = P3QuestMgr.GetTotalWeeklyQuestCount(true);
			}
			break;
			
		default:
			isSucceed = false;
			break;
		}	
		
		if (isSucceed)
		{
			if (curValue > reqValue)
				curValue = reqValue;
			
			if(reqValue > 0)
				fProgressValue = (float)curValue / (float)reqValue;
			else
				fProgressValue = 0f;
			
			
			return string.Format("({0}/{1})", curValue, reqValue);
		}
		
		return "(?/?)";
	}
	
	/// <summary>
	/// Returns a destination for the first unmet requirement, in this order: the tower floor to
	/// clear, the first dungeon in table order that has the target monster in any of its five mob
	/// slots, or the first dungeon that drops a needed material, which also reports that material
	/// through the ref argument. Returns 0 when the quest is not Open or nothing matches; the ref
	/// argument is only written in the material case.
	/// </summary>
	public int GetFloorIndexForProgress(ref int iMaterialIndexForQuestProgress) 
	{
		if (this.state != eQuestState.Open)
			return 0;
		
		// 일반 던전 퀘스트: 특정 일반 던전을 클리어해라.
		if (this.tiQuest.req_pt_number > 0)
		{
			if (!IsReqComplete(eQuestReqType.NormalTowerClear))
				return this.tiQuest.req_pt_number;
		}

		// 몬스터 사냥 퀘스트: 특정 몬스터가 있는 층 (1개만 가정!!)
		if (this.tiQuest.req_monster > 0)
		{
			if (!IsReqComplete(eQuestReqType.KillMonster))
			{
				int iTargetMonsterIndex = this.tiQuest.req_monster;		
				
				P3TIDungeon questTarget;
				
				// Dungeon rows are looked up by index 1 to GetCount, and missing rows are skipped,
				// so gaps in the table do not end the search.
				int iMaxCount = P3TableMgr.Instance.GetCount(eTableType.Dungeon); 
				for(int i=1; i <= iMaxCount; i++ )
				{
					questTarget = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, i);
					if(questTarget == null)
						continue;
					
					if(questTarget.mob1_index == iTargetMonsterIndex 
						|| questTarget.mob2_index == iTargetMonsterIndex
						|| questTarget.mob3_index == iTargetMonsterIndex
						|| questTarget.mob4_index == iTargetMonsterIndex
						|| questTarget.mob5_index == iTargetMonsterIndex)
					{
						return questTarget.index;
					}					
				}
			}
		}
		
		// 어떤 던전에서 어떤 재료를 몇개 필요로 한다!
		for (int i=1; i <= 6; ++i)
		{
			if (this.tiQuest.aReqItemTypes[i] > 0 && !IsReqComplete(eQuestReqType.ItemCount, i))
			{
				int iTargetItemIndex = this.tiQuest.aReqItemTypes[i];
				int iTargetItemCount = this.tiQuest.aReqItemCounts[i];
				
				eMaterialType eTargetMaterialType = Util.GetMaterialTypeByItemIndex(iTargetItemIndex);
				// Only material items can point to a dungeon; element and other stackable items
				// are skipped here.
				if (eTargetMaterialType != eMaterialType._None)
				{
					P3TIDungeon questTarget;
					
					int iMaxCount = P3TableMgr.Instance.GetCount(eTableType.Dungeon); 
					for(int iTableIndex=1; iTableIndex <= iMaxCount; iTableIndex++ )
					{
						questTarget = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, iTableIndex);
						if(questTarget == null)
							continue;
						
						if(questTarget.material1_type == iTargetItemIndex || questTarget.material2_type == iTargetItemIndex)
						{
							iMaterialIndexForQuestProgress = iTargetItemIndex;
							return questTarget.index;
						}
					}
				}
			}
		}
		
		
		return 0;
	}
	
	/// <summary>
	/// True only when every requirement the table row uses is met. Because IsReqComplete returns
	/// true for any Complete or RewardComplete quest, this stays true after completion even if
	/// inventory counts later drop.
	/// </summary>
	public bool IsQuestComplete()
	{
		if (this.tiQuest == null)
			return false;
		
		// 일반 던전 퀘스트: 특정 일반 던전을 클리어해라.
		if (this.tiQuest.req_pt_number > 0)
		{
			if (!IsReqComplete(eQuestReqType.NormalTowerClear))
				return false;
		}
		
		// 몬스터 사냥 퀘스트: 특정 몬스터가 있는 층 (1개만 가정!!)
		if (this.tiQuest.req_monster > 0)
		{
			if (!IsReqComplete(eQuestReqType.KillMonster))
				return false;
		}
		
		// 어떤 던전에서 어떤 재료를 몇개 필요로 한다!
		for (int i=1; i <= 6; ++i)
		{
			bool isComplete = IsReqComplete(eQuestReqType.ItemCount, i);

			if (this.tiQuest.aReqItemTypes[i] > 0 && !isComplete)
				return false;
		}

		bool isFuncComplete = IsReqComplete( (eQuestReqType) this.tiQuest.req_func);

		if (this.tiQuest.req_func > 0 && !isFuncComplete)
			return false;			

		return true;
	}
	
	/// <summary>
	/// Completed and rewarded quests count every requirement as met and a _None quest counts none,
	/// so counters are only consulted while Open. Types without a case fall through to true, while
	/// the chapter clear types always report false from this class.
	/// </summary>
	private bool IsReqComplete(eQuestReqType questReqType, int iItemArrayIndex = 0)
	{		
		switch (this.state)
		{
		case eQuestState._None:
			return false;
			
		case eQuestState.Complete:
		case eQuestState.RewardComplete:
			return true;		
			
		case eQuestState.Open:
		default:
			;
			break;
		}
		

		switch(questReqType)
		{
		case eQuestReqType.KillMonster:			
			return (this.iProgressMonsterCount >= this.tiQuest.req_monster_count);
			
		case eQuestReqType.ItemCount:
			{
				int reqItemType = this.tiQuest.aReqItemTypes[iItemArrayIndex];
				int reqItemCount = this.tiQuest.aReqItemCounts[iItemArrayIndex];
				
				if (this.IsCheckItemCountOnInven())
				{	
					// The item type decides which store is read: element counts, material counts,
					// or the stack total across the inventory.
					if (P3GameMgr.Instance.invenMgr.isElementItem(reqItemType))
					{
						eElement eEle = Util.GetElementTypeByItemIndex(reqItemType);
						return P3GameMgr.Instance.aElements[(int)eEle] >= reqItemCount;
					}
					else if (P3GameMgr.Instance.invenMgr.isMaterialItem(reqItemType))
					{				
						eMaterialType eMetarial = Util.GetMaterialTypeByItemIndex(reqItemType);
						return P3GameMgr.Instance.aMaterials[(int)eMetarial] >= reqItemCount;						
					}
					else  
					{					
						int remainItemCount = P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount(reqItemType);
						return remainItemCount >= reqItemCount;
					}
				}
				else
				{
					return (this.aProgressItemCount[iItemArrayIndex] >= reqItemCount); 
				}
			}
			
		case eQuestReqType.NormalTowerClear:
			return (P3GameMgr.Instance.aClearedMaxFloor[1] >= this.tiQuest.req_pt_number);
			
		case eQuestReqType.GetTresureBox:
		case eQuestReqType.AddFriend:
		case eQuestReqType.SendDPToFriend: 
		case eQuestReqType.Login: 
		case eQuestReqType.BattleWin: 
		case eQuestReqType.Battle: 
		case eQuestReqType.HeroLevelMax: 
		case eQuestReqType.CollectNewHero: 
		case eQuestReqType.SuperMonster:
		case eQuestReqType.PVP:
			return (this.iProgressReqFuncCount >= this.tiQuest.req_func_value1);

		case eQuestReqType.GetItem: 
			return (this.iProgressReqFuncCount >= this.tiQuest.req_func_value2);
			
		case eQuestReqType.HeroSummon:
		case eQuestReqType.HeroLevelUp: 
		case eQuestReqType.HeroEnchant: 
			return (this.iProgressReqFuncCount >= this.tiQuest.req_func_value3);
			
		case eQuestReqType.UseSkillSlot1: 
		case eQuestReqType.UseSkillSlot2: 
		case eQuestReqType.HeroEvolution:
			return (this.iProgressReqFuncCount >= 1);
			
		case eQuestReqType.AllDailyQuestComplete:
			return P3QuestMgr.GetCompleteDailyQuestCount(true) >= P3QuestMgr.GetTotalDailyQuestCount(true);
			
		case eQuestReqType.AllWeeklyQuestComplete:
			return P3QuestMgr.GetCompleteWeeklyQuestCount(true) >= P3QuestMgr.GetTotalWeeklyQuestCount(true);
			
		case eQuestReqType.ClearChapter:
		case eQuestReqType.ClearChapterAllMission:
		case eQuestReqType.ClearElementChapter:
		case eQuestReqType.ClearElementChapterAllMission:
		case eQuestReqType.ClearWeekChapter:
		case eQuestReqType.ClearWeekChapterAllMission:
		case eQuestReqType.ClearEliteChapter:
		case eQuestReqType.ClearEliteChapterAllMission:
			return false;
			
		default:
			;
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Daily and weekly quests count items as they are gained; every other quest, including one
	/// with no table row, checks the current inventory.
	/// </summary>
	bool IsCheckItemCountOnInven()
	{
		if (this.tiQuest == null)
			return true;

		if (this.tiQuest.questType == eQuestType.Day ||
			this.tiQuest.questType == eQuestType.Week)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Applies one game event to the quest and returns whether it was relevant. Most function
	/// events need req_func to equal a fixed code (for example 8 for adding a friend) and add 1 to
	/// the counter; iValue1 and iValue2 carry event details. Tower clears, SuperMonster and PVP
	/// events report progress without changing any counter.
	/// </summary>
	public bool TryUpdateQuestProgress(eQuestReqType questReqType, int iValue1, int iValue2 )
	{
		if(this.state != eQuestState.Open)
			return false;
		
		bool isProgress = false;

		switch(questReqType)
		{	
			case eQuestReqType.KillMonster:
				if (this.tiQuest.req_monster_count > 0)
				{
					// A zone_index of 0 lets kills anywhere count; otherwise only kills in the
					// current tower area count, and iValue2 kills are added at once.
					if (this.tiQuest.zone_index == 0 ||
					    this.tiQuest.zone_index == P3GlobalDatas.currTowerAreaType)
					{
						if (iValue1 == tiQuest.req_monster)
						{
							this.iProgressMonsterCount += iValue2;
							isProgress = true;
						}
					}
				}
				break;
				
			case eQuestReqType.ItemCount:
				{
					for (int i=1; i <= 6; ++i)
					{
						if (tiQuest.aReqItemTypes[i] > 0 && iValue1 == tiQuest.aReqItemTypes[i])
						{
							// Inventory-checked quests only report the event, because their
							// progress is read from the inventory when needed.
							if(this.IsCheckItemCountOnInven())
								isProgress = true;
							else
							{
								// NOTE: server 에서 결과만 받지만, client 에서 미리 계산만 해두기 때문에!!						
								if (P3GlobalDatas.bUseServer) 
								{
									// With a server in use, daily and weekly item counts are left
									// for the server snapshot in NProc_SetQuestSimple to set;
									// without one the client keeps the count itself.
									continue;
								}	
								
								this.aProgressItemCount[i] += iValue2;								
								isProgress = true;
							}
						}
					}
				}					
				break;
				
			case eQuestReqType.NormalTowerClear:
				if (this.tiQuest.req_pt_number > 0)
				{				
					isProgress = true;				
				}
				break;
			
			case eQuestReqType.AddFriend:
				if (this.tiQuest.req_func == 8) // ADDFRIEND				
				{
					this.iProgressReqFuncCount  += 1;
			        isProgress = true;
				}
				break;
				
			case eQuestReqType.SendDPToFriend:
				if (this.tiQuest.req_func == 9) // SEND
				{
					this.iProgressReqFuncCount  += 1;
					isProgress = true;
				}
				break;
			
			case eQuestReqType.HeroSummon: 
				if (this.tiQuest.req_func == 1)// EC_QUEST_HERO_SUMMON 
				{
					
					// Each filter value of 0 means any. Example: with req_func_value1 = 7 and
					// req_func_value2 = 0, a summon with iValue1 = 7 or iValue1 = 0 counts
					// regardless of iValue2, while iValue1 = 5 does not.
					if(	
						(	this.tiQuest.req_func_value1 == 0 ||
							(	this.tiQuest.req_func_value1 != 0 &&
								(	this.tiQuest.req_func_value1 == iValue1 || ( this.tiQuest.req_func_value1 == 7 && iValue1 == 0)/*7성하고 일반 형질 */	) 
							)
						) &&
						(	this.tiQuest.req_func_value2 == 0 ||
							(	this.tiQuest.req_func_value2 != 0 &&
								this.tiQuest.req_func_value2 == iValue2
							)
						)
					)
					{
						this.iProgressReqFuncCount  += 1;
						isProgress = true;
					}
				}
				break;
				
			case eQuestReqType.UseSkillSlot1: 
					if (this.tiQuest.req_func == 2)
					{
						this.iProgressReqFuncCount  += 1;
						isProgress = true;
					}
					break;
				
			case eQuestReqType.UseSkillSlot2: 
					if (this.tiQuest.req_func == 3)
					{
						this.iProgressReqFuncCount  += 1;
						isProgress = true;
					}
					break;
				
			case eQuestReqType.GetTresureBox: 
					if (this.tiQuest.req_func == 4)
					{	
						this.iProgressReqFuncCount  += 1;
						isProgress = true;
					}
					break;
				
			case eQuestReqType.GetItem: 
					if (this.tiQuest.req_func == 5)
					{
						if (this.tiQuest.req_func_value1 == 0 ||
							this.tiQuest.req_func_value1 != 0 && this.tiQuest.req_func_value1 == iValue1)
						{					
							this.iProgressReqFuncCount++;
							isProgress = true;
						}
					}
					break;
				
			case eQuestReqType.HeroLevelUp: 
					if (this.tiQuest.req_func == 6)
					{
						// Both filters must be 0 to accept any level-up; otherwise both must match
						// exactly, so one filter cannot be left open while the other is set.
						if (	
							(this.tiQuest.req_func_value1 == 0 &&
							 this.tiQuest.req_func_value2 == 0) ||
							(this.tiQuest.req_func_value1 == iValue1 &&
							 this.tiQuest.req_func_value2 == iValue2)
						)
						{							
							this.iProgressReqFuncCount++;
							isProgress = true;
						}
							
					}
					break;
				
			case eQuestReqType.HeroEnchant: 
					if (this.tiQuest.req_func == 7)
					{
						if (	
							(this.tiQuest.req_func_value1 == 0 &&
							this.tiQuest.req_func_value2 == 0) ||
							(this.tiQuest.req_func_value1 == iValue1 &&
							this.tiQuest.req_func_value2 == iValue2)
						)
						{							
							this.iProgressReqFuncCount  += 1;
							isProgress = true;
						}	
					}
					break;
				case eQuestReqType.HeroEvolution: 
					if (this.tiQuest.req_func == 10)
					{
						this.iProgressReqFuncCount  += 1;
						isProgress = true;
					}
						break;				
			case eQuestReqType.SuperMonster: 
				if (this.tiQuest.req_func == 16)
				{
					isProgress = true;
				}
				break;
			case eQuestReqType.PVP: 
				if (this.tiQuest.req_func == 17)
				{
					isProgress = true;
				}
				break;
					
			case eQuestReqType.Login: 
				if (this.tiQuest.req_func == 11)
				{	
					++this.iProgressReqFuncCount;
				    isProgress = true;
				}
				break;
				
			case eQuestReqType.BattleWin:
				if (this.tiQuest.req_func == 12)
				{
					++this.iProgressReqFuncCount;
					isProgress = true;
				}
				break;
				
			case eQuestReqType.Battle: 
				if (this.tiQuest.req_func == 13)
				{
					++this.iProgressReqFuncCount;
					isProgress = true;
				}
				break;
				
			case eQuestReqType.HeroLevelMax: 
				if (this.tiQuest.req_func == 14)
				{
					++this.iProgressReqFuncCount;
					isProgress = true;
				}
				break;
				
			case eQuestReqType.CollectNewHero: 
				if (this.tiQuest.req_func == 15)
				{
					++this.iProgressReqFuncCount;
					isProgress = true;
				}
				break;
				
			default:
				break;
		}
		
		return isProgress;
	}
	
	/// <summary>
	/// Sort order for quest lists: Complete quests first, then by state value, then Scenario ahead
	/// of Prolog, then by quest type value, and last by table index with the higher index first
	/// because the arguments are swapped. Both quests need tiQuest attached when the states are
	/// equal.
	/// </summary>
	static public int Compare(P3Quest a, P3Quest b)
	{
		if (a.state == eQuestState.Complete && b.state != eQuestState.Complete)
			return -1;
		else if (a.state != eQuestState.Complete && b.state == eQuestState.Complete)
			return 1;
		
		if (a.state < b.state)
			return -1;
		else if (a.state > b.state)
			return 1;
		
		if (a.tiQuest.questType == eQuestType.Prolog &&
			b.tiQuest.questType == eQuestType.Scenario)
			return 1;
		else if (a.tiQuest.questType == eQuestType.Scenario &&
			b.tiQuest.questType == eQuestType.Prolog)
			return -1;
		
		if (a.tiQuest.questType < b.tiQuest.questType)
			return -1;
		else if (a.tiQuest.questType > b.tiQuest.questType)
			return 1;

		// Comparer.Default boxes the two ints and compares them; passing b before a makes the
		// order descending.
		return Comparer.Default.Compare(b.iTableIndex, a.iTableIndex);
	}
}


[Serializable]
public class P3QuestGroupMgr
{
	#region save variables
	
	public long iSN;
	public int iGroupIndex; // group 1, group 2, group ...
	
	#endregion

	#region no save variables	
	
	/// <summary>
	/// Slot 0 is kept empty so a quest's group sequence is its list index; the list is rebuilt by
	/// Insert and is not saved.
	/// </summary>
	[System.NonSerialized,JsonIgnore]
	public List<P3Quest> listQuestOnGroup = new List<P3Quest>();
	
	#endregion
	
	public void Insert(int iGroupSeq, P3Quest quest)
	{
		// The placeholder at index 0 makes the first quest, sequence 1, land at index 1.
		if (this.listQuestOnGroup.Count == 0)
		{
			this.listQuestOnGroup.Add(null);
		}

		// Count must equal iGroupSeq for the quest to be appended. A gap or a repeated sequence
		// only logs an error, and the insert still happens (appended past a gap) and shifts later
		// entries.
		if (this.listQuestOnGroup.Count != iGroupSeq)
		{
			Debug.LogError("@@@ P3QuestGroupMgr.Insert. listQuestOnGroup.Count != iGroupSeq. QuestTableIndex : " + quest.tiQuest.index);
		}
		
		// Math.Min keeps the position inside the list, so a sequence past the end is appended
		// instead of throwing.
		this.listQuestOnGroup.Insert(Math.Min(iGroupSeq, this.listQuestOnGroup.Count), quest);
		quest.questGroupMgr = this;
	}

	/// <summary>
	/// Every quest in the group goes back to Open with cleared progress; empty slots, including the
	/// index 0 placeholder, are skipped.
	/// </summary>
	public void ResetAllQuest()
	{		
		foreach (P3Quest quest in this.listQuestOnGroup)
		{
			// clear 가능한 group 에 quest 가 없는 경우가 있음
			if (quest == null)
				continue;
			
			quest.Reset();
		}
	}

	/// <summary>
	/// Overwrites the group from one server record: every quest in the group receives the same
	/// progress counts, and quest i (1-based) takes its state from bit i-1 of the reward and
	/// complete masks. Example: the third quest checks mask 4. A set reward bit wins over the
	/// complete bit, and a quest with neither bit becomes Open.
	/// </summary>
	public void NProc_SetQuestSimple(dralelor.QuestSimple qs, bool bShowCompleteNoty = false)
	{		
		this.iSN = qs.sn;

		// Starts at 1 to skip the placeholder in slot 0.
		for (int i = 1; i < this.listQuestOnGroup.Count; ++i)
		{			
			P3Quest quest = this.listQuestOnGroup[i];
			
			eQuestState prevState = quest.state;
			
			quest.iProgressMonsterCount = qs.req_monster_count;
			quest.iProgressReqFuncCount = qs.req_progress_count;
			quest.aProgressItemCount[1] = qs.req_item_count1;
			quest.aProgressItemCount[2] = qs.req_item_count2;
			quest.aProgressItemCount[3] = qs.req_item_count3;
			quest.aProgressItemCount[4] = qs.req_item_count4;
			quest.aProgressItemCount[5] = qs.req_item_count5;
			quest.aProgressItemCount[6] = qs.req_item_count6;
			
			if ((qs.reward_bit & (1L << i-1)) > 0)
			{
				quest.state = eQuestState.RewardComplete;
			}
			else if ((qs.complete_bit & (1L << i-1)) > 0)
			{
				// The state is written before the notification, so ShowNotiQuest already sees the
				// quest as Complete; the prevState check keeps a repeated complete packet from
				// showing the notification again.
				quest.state = eQuestState.Complete;
		
				// 완료 noty 를 표시했는데, 완료 퀘스트 shortpacket 이 또 오면 완료 팝업이 추가로 함께 표시된다.
				// if 조건으로 정보를 받았을 때, prevState 가 완료 전 상태일 때만 noty 했다고 마킹할 수 도 있지만, 최초 로그인시 noty 를 하지 않는다. (최초 로그인은 별도로.)
				if (bShowCompleteNoty && prevState != eQuestState.Complete)
				{
					SystemMsgMgr.Instance.ShowNotiQuest(quest);
				}
			}
			else
			{
				quest.state = eQuestState.Open;
			}
		}
	}
}
