/*
 * Drives a quest panel with daily, weekly and achievement tabs and four state filters, rebuilding
 * a virtualized scroll list from the game's quest or achievement dictionaries whenever the tab,
 * the filter or the reward state changes. Init picks a starting tab while _bIniting holds back
 * list building; two frame ends later a coroutine applies the Open filter, which builds the list
 * and plays the enter animation. UpdateListContents hands off to a quest or an achievement builder
 * that fills the display list and the group serial list used by the receive-all button, then
 * refreshes the per-tab badges. A reward claim goes through a confirm box that keeps the chosen
 * item in a field until the OK handler asks the server or applies the reward offline, and both
 * paths end in RefreshList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelQuestMgr : MonoBehaviour
{
	/// <summary>
	/// _None and _End bracket the real tabs, and _End sizes every per-tab array, so the arrays are
	/// indexed by the enum value itself; the tab loops start at Daily, so slot 0 is written only
	/// when a scroll value is backed up while no tab is selected.
	/// </summary>
	public enum eTabType
	{
		_None,
		Daily,
		Weekly,
		Achievement,
		_End
	}
	
	SystemMsgMgr _SMMgr = null;
	
	public GameObject goButtonBack;
	public GameObject goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;
	
	public GameObject goTab;
	public UISprite[] aSpriteTabButtons = new UISprite[(int)eTabType._End];
	public UILabel[] aLabelTabButtons = new UILabel[(int)eTabType._End];
	public GameObject[] aGoNoties = new GameObject[(int)eTabType._End];
	public UILabel[] aLabelNoties = new UILabel[(int)eTabType._End];
	
	public UIScrollViewInfinite scriptScrollView;
	/// <summary>
	/// Rows shown for the daily or weekly tab, in display order; the row callback indexes it
	/// directly, so its count is what scrollView.Init is given.
	/// </summary>
	List<P3Quest> _listQuestsForSort = new List<P3Quest>();
	/// <summary>
	/// Distinct group serials of the listed Complete quests; OnClicked_RewardAllRecv sends them as
	/// one batch, and the receive-all button is disabled when this list is empty.
	/// </summary>
	List<long> _listQuestGroupSNForReward = new List<long>();
	List<P3Achievement> _listAchievementForSort = new List<P3Achievement>();
	List<long> _listAchievementGroupSNForReward = new List<long>();
	/// <summary>
	/// Maps group_index to the Open achievement with the smallest max progress count, so each group
	/// shows a single pending step; it is rebuilt on every achievement refresh.
	/// </summary>
	Dictionary<int, P3Achievement> _dicAchievementGroup = new Dictionary<int, P3Achievement>();
	
	public UIToggle toggleAll;
	public UIToggle toggleOpen;
	public UIToggle toggleComplete;
	public UIToggle toggleRewardComplete;

	public UIButton buttonRecvAllReward;
	
	/// <summary>
	/// Set from Init until InitComplete ends; while it is set, tab switches don't build the list
	/// and the builders skip the enter animation, which InitComplete plays once.
	/// </summary>
	private bool _bIniting = false;
	private eTabType _currTabType = eTabType._None;
	private eQuestState _currSubTabQuestState = eQuestState._None;
	private eAchievementState _currSubTabAchievementState = eAchievementState._None;
	
	private P3Quest _currentSelectedQuest = null;
	private P3Achievement _currentSelectedAchievement = null;
	
	/// <summary>
	/// Row count and scroll bar value per tab, saved when the tab is left and used by the builders
	/// to decide whether to restore the scroll position.
	/// </summary>
	private int[] _aCurrQuestObjCount = new int[(int)eTabType._End];
	private float[] _aCurrQuestListScrollValue = new float[(int)eTabType._End];
	
	public MainSceneHeroSummonMgr scriptMainSceneHeroSummonMgr;
	/////////////////////////////////////////////////////////////
	// Unity event
	/////////////////////////////////////////////////////////////
	void Awake()
	{
		// Registers this panel globally and turns every filter toggle off, so no filter is active
		// until InitComplete turns on the Open filter.
		_SMMgr = SystemMsgMgr.Instance.Init(null);
		
		if (P3GlobalDatas.scriptPanelQuestMgr != this)
		{
			P3GlobalDatas.scriptPanelQuestMgr = this;
		}
		
		toggleAll.value				= false;
		toggleOpen.value			= false;
		toggleComplete.value		= false;
		toggleRewardComplete.value	= false;
	}
	
	private void OnEnable()
	{
		// Registers again on each enable, because OnDisable clears the global reference.
		if (P3GlobalDatas.scriptPanelQuestMgr != this)
		{
			P3GlobalDatas.scriptPanelQuestMgr = this;
		}
	}
	
	void OnDisable()
	{
		ClearAllListContents();
		// Resetting to _None lets the next ProcTabButton select the same tab again; otherwise its
		// equal-tab check would skip the rebuild when the panel reopens.
		_currTabType = eTabType._None;

		// Clears the global reference only while it still points at this panel.
		if (P3GlobalDatas.scriptPanelQuestMgr == this)
		{
			P3GlobalDatas.scriptPanelQuestMgr = null;
		}
	}


	/////////////////////////////////////////////////////////////
	// Clear
	/////////////////////////////////////////////////////////////
	void ClearAllListContents()
	{
		ClearQuestContents();
	}
	
	void ClearQuestContents()
	{
		scriptScrollView.RemoveAll();
	}
	
	
	/////////////////////////////////////////////////////////////
	// AddContent
	/////////////////////////////////////////////////////////////
	void CallbackAddQuestContent(UIListItem listItem, int iIndex)
	{
		// Called by the scroll view for each row index; binds the quest at that index and names
		// OnClicked_QuestReward as the message that row sends back to this panel's GameObject.
		UIQuestListObjMgr questListObjMgr = listItem.goTarget.GetComponent<UIQuestListObjMgr>();
		questListObjMgr.Init(_listQuestsForSort[iIndex], gameObject, "OnClicked_QuestReward");
	}
	
	void CallbackAddAchievementContent(UIListItem listItem, int iIndex)
	{
		UIQuestListObjMgr questListObjMgr = listItem.goTarget.GetComponent<UIQuestListObjMgr>();
		questListObjMgr.Init(_listAchievementForSort[iIndex], gameObject, "OnClicked_AchievementReward");
	}
	
	/////////////////////////////////////////////////////////////
	// Noti Messagebox
	/////////////////////////////////////////////////////////////
	void RecvMsg_DailyReset()
	{
		// Rebuilds with the default bEnter, so the enter animation and the completion requests run
		// again after a reset.
		UpdateListContents();
	}
	
	/////////////////////////////////////////////////////////////
	// OnClicked
	/////////////////////////////////////////////////////////////
	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	
	void OnClicked_Back()
	{
	}
	
	void OnClicked_Close()
	{
	}
	
	void OnClicked_SortButton()
	{
		UpdateListContents();
		UpdateTabButtons();
	}
	
	public void OnClicked_ToggleAll()
	{
		// Returns while the toggle is off, so only the toggle being switched on rebuilds the list.
		if (toggleAll.value == false)
			return;
		
		// A _None filter shows items in every state.
		_currSubTabQuestState = eQuestState._None;
		_currSubTabAchievementState = eAchievementState._None;

		UpdateListContents();
	}
	
	public void OnClicked_ToggleOpen()
	{
		if (toggleOpen.value == false)
			return;
		
		// The builders let the Open filter pass Complete items as well, so claimable rows stay
		// visible under it.
		_currSubTabQuestState = eQuestState.Open;
		_currSubTabAchievementState = eAchievementState.Open;
		
		UpdateListContents();
	}
	
	public void OnClicked_ToggleComplete()
	{
		if (toggleComplete.value == false)
			return;
		
		_currSubTabQuestState = eQuestState.Complete;
		_currSubTabAchievementState = eAchievementState.Complete;
		
		UpdateListContents();
	}
	
	public void OnClicked_ToggleRewardComplete()
	{
		if (toggleRewardComplete.value == false)
			return;

		P3SoundPlayer.Touch01();
		
		_currSubTabQuestState = eQuestState.RewardComplete;
		_currSubTabAchievementState = eAchievementState.RewardComplete;
		
		UpdateListContents();
	}
	
	
	void OnClicked_TabButton_1()		// 일일
	{
		ProcTabButton(eTabType.Daily);
	}
	
	void OnClicked_TabButton_2()		// 주간
	{
		ProcTabButton(eTabType.Weekly);
	}
	
	void OnClicked_TabButton_3()		// 성취도
	{
		ProcTabButton(eTabType.Achievement);
	}
	
	void ProcTabButton(eTabType nextTabType)
	{
		// Choosing the tab that is already current does nothing.
		if (_currTabType == nextTabType)
			return;
		
		// Saves the scroll state of the tab being left; on the first switch after enabling, that
		// tab is _None.
		BackupCurrentTabScrollValue(_currTabType);
		
		_currTabType = nextTabType;
		
		// During Init the list is built later by InitComplete through the Open toggle.
		if (_bIniting == false)
		{
			UpdateListContents();
		}
		
		UpdateTabButtons();
	}
	
	void OnClicked_QuestReward(P3Quest quest)
	{
		// Keeps the quest the confirm box refers to; the OK handler reads it and both OK and
		// Cancel paths clear it.
		_currentSelectedQuest = quest;
		
		_SMMgr.ShowQuestRewardMessage(quest, gameObject, "OnClicked_QuestRewardOk", "OnClicked_QuestRewardCancel");
	}
	
	void OnClicked_QuestRewardOk()
	{
		// The box closes before the null check, so an OK with no pending quest still dismisses it.
		_SMMgr.CloseMessage();

		if (_currentSelectedQuest == null)
			return;
	
		// Online, QuestRewardOkComplete runs as the callback of the server request; offline the
		// reward is applied locally and completion runs at once.
		if (P3GlobalDatas.bUseServer == true)
		{
			P3GlobalEventMgr.Instance.NReq_QuestReward(_currentSelectedQuest, gameObject, "QuestRewardOkComplete");
		}
		else
		{
			//Offline version
			P3GameMgr.Instance.questMgr.GetQuestReward(_currentSelectedQuest);
			QuestRewardOkComplete();
		}
	}
	
	void QuestRewardOkComplete()
	{
		_currentSelectedQuest = null;
		RefreshList();		
	}
	
	/// <summary>
	/// Updates the global reward counts first, then rebuilds with bEnter false so the list
	/// refreshes in place without the enter animation or the completion requests.
	/// </summary>
	void RefreshList()
	{
		P3GlobalDatas.UpdateRewardCount();
		UpdateListContents(false);
	}
	
	void OnClicked_QuestRewardCancel()
	{
		_SMMgr.CloseMessage();
		
		_currentSelectedQuest = null;
	}
	
	void OnClicked_AchievementReward(P3Achievement achievement)
	{
		_currentSelectedAchievement = achievement;
		
		_SMMgr.ShowAchievementRewardMessage(achievement, gameObject, "OnClicked_AchievementRewardOk", "OnClicked_AchievementRewardCancel");
	}
	
	void OnClicked_AchievementRewardOk()
	{
		_SMMgr.CloseMessage();
		
		if (_currentSelectedAchievement == null)
			return;
		
		if (P3GlobalDatas.bUseServer == true)
		{
			P3GlobalEventMgr.Instance.NReq_AchievementReward(_currentSelectedAchievement, gameObject, "AchievementRewardOkComplete");
		}
		else
		{
			//Offline version
			P3GameMgr.Instance.achievementMgr.GetAchievementReward(_currentSelectedAchievement);
			AchievementRewardOkComplete();
		}
	}
	
	void AchievementRewardOkComplete()
	{
		_currentSelectedAchievement = null;
		RefreshList();
	}
	
	void OnClicked_AchievementRewardCancel()
	{
		_SMMgr.CloseMessage();
		
		_currentSelectedAchievement = null;
	}
	
	public void OnClicked_RewardAllRecv()
	{
		// Sends every group serial gathered by the last list build for the current tab; daily and
		// weekly share the quest list. Offline there is no batch claim, only a warning message.
		if (_currTabType == eTabType.Achievement)
		{
			if (P3GlobalDatas.bUseServer == true)
			{
				P3GlobalEventMgr.Instance.NReq_AchievementRewardGroup(_listAchievementGroupSNForReward, gameObject, "AchievementRewardOkComplete");
			}
			else
			{
				//Offline version
				_SMMgr.ShowWarnningMessage_OfflineVersion();
			}
		}
		else
		{
			if (P3GlobalDatas.bUseServer == true)
			{
				P3GlobalEventMgr.Instance.NReq_QuestRewardGroup(_listQuestGroupSNForReward, gameObject, "QuestRewardOkComplete");
			}
			else
			{
				//Offline version
				_SMMgr.ShowWarnningMessage_OfflineVersion();
			}
		}
	}
	
	/// <summary>
	/// The receive-all button follows the group list the builder just filled; for example, two
	/// Complete quests from one group give a single serial and an enabled button.
	/// </summary>
	void UpdateListContents(bool bEnter = true)
	{
		if (_currTabType == eTabType.Achievement)
		{
			UpdateListContentsForAchievement(bEnter);
			buttonRecvAllReward.isEnabled = _listAchievementGroupSNForReward.Count > 0;
		}
		else
		{
			UpdateListContentsForQuest(bEnter);
			buttonRecvAllReward.isEnabled = _listQuestGroupSNForReward.Count > 0;
		}
		
		UpdateNoties();
	}
	
	void UpdateListContentsForQuest(bool bEnter)
	{
		// Removes the old rows from both the enter/exit animator and the scroll view before the
		// lists are refilled.
		scriptEnterExitMgr.ClearMoveObjects();
		ClearAllListContents();
		
		_listQuestsForSort.Clear();
		_listQuestGroupSNForReward.Clear();
		
		P3Quest quest = null;
		
		foreach (KeyValuePair<int, P3Quest> pair in P3GameMgr.Instance.questMgr.dicQuest)
		{
			quest = pair.Value;
			
			if (quest.iTableIndex == 0)
				continue;
			
			// State filter: _None passes everything, an exact match passes, and the Open filter
			// also passes Complete. With the Open filter, an Open quest and a Complete quest both
			// show, while a RewardComplete one doesn't.
			if (_currSubTabQuestState == eQuestState._None ||
			    _currSubTabQuestState == quest.state ||
			    (_currSubTabQuestState == eQuestState.Open && quest.state == eQuestState.Complete)
			   )
			{}
			else
				continue;
			
			if (quest.tiQuest.hide == 1)
				continue;
			
			// Only quests of the current tab's type are listed; within that type, quests in state
			// _None or with the excluded req_func value are left out.
			if (_currTabType == eTabType.Daily)
			{
				if (quest.tiQuest.questType == eQuestType.Day)
				{
					if (quest.state == eQuestState._None)
						continue;
					
					if (quest.tiQuest.req_func == 27)
						continue;
					
					_listQuestsForSort.Add(quest);
					
					// A group is added once for the batch claim, however many of its quests are
					// Complete.
					if (quest.state == eQuestState.Complete)
						if (_listQuestGroupSNForReward.Contains(quest.questGroupMgr.iSN) == false)
							_listQuestGroupSNForReward.Add(quest.questGroupMgr.iSN);
				}
			}
			else if (_currTabType == eTabType.Weekly)
			{
				if (quest.tiQuest.questType == eQuestType.Week)
				{
					if (quest.state == eQuestState._None)
						continue;
					
					if (quest.tiQuest.req_func == 28)
						continue;
					
					_listQuestsForSort.Add(quest);

					if (quest.state == eQuestState.Complete)
						if (_listQuestGroupSNForReward.Contains(quest.questGroupMgr.iSN) == false)
							_listQuestGroupSNForReward.Add(quest.questGroupMgr.iSN);
				}
			}
		}
		
		_listQuestsForSort.Sort(P3Quest.Compare);
		
		// 완료 미션 // 일일, 주간 미션은 리셋되는 시간에만 완료 처리가 들어가서 리스트 가장 상단에 추가
		if (_currTabType == eTabType.Daily)
		{
			// The reset-complete quest is inserted at index 0 after sorting, so it stays on top.
			// It is filtered by the same state rule and the hide flag, but not by type or
			// req_func, and it is never added to the batch claim list.
			P3Quest dailyQuestReset = P3QuestMgr.GetDailyQuestComplete();
			
			if (dailyQuestReset != null)
			{
				if (_currSubTabQuestState == eQuestState._None ||
				    _currSubTabQuestState == dailyQuestReset.state ||
				    (_currSubTabQuestState == eQuestState.Open && dailyQuestReset.state == eQuestState.Complete)
				   )
				{
					if (dailyQuestReset.tiQuest.hide != 1)
						_listQuestsForSort.Insert(0, dailyQuestReset);
				}
			}
		}
		else if (_currTabType == eTabType.Weekly)
		{
			P3Quest weeklyQuestReset = P3QuestMgr.GetWeeklyQuestComplete();
			
			if (weeklyQuestReset != null)
			{
				if (_currSubTabQuestState == eQuestState._None ||
				    _currSubTabQuestState == weeklyQuestReset.state ||
				    (_currSubTabQuestState == eQuestState.Open && weeklyQuestReset.state == eQuestState.Complete)
				   )
				{
					if (weeklyQuestReset.tiQuest.hide != 1)
						_listQuestsForSort.Insert(0, weeklyQuestReset);
				}
			}
		}

		// On entry with the All or Open filter, each listed Open quest whose condition is now met
		// is reported: to the server with its group serial and step, or only to the log offline.
		if (bEnter == true)
		{
			if (_currSubTabQuestState == eQuestState._None ||
			    _currSubTabQuestState == eQuestState.Open)
			{
				foreach (P3Quest updateQuest in _listQuestsForSort)
				{
					if (updateQuest.state == eQuestState.Open)
					{
						if (updateQuest.IsQuestComplete() == true)
						{
							if (P3GlobalDatas.bUseServer == true)
							{
								P3NetworkMgr.Instance.controller.ReqQuestComplete(updateQuest.questGroupMgr.iSN, updateQuest.tiQuest.group_seq);
							}
							else
							{
								Debug.Log(string.Format("UpdateListContentsForQuest. offline :{0}, {1}", updateQuest.questGroupMgr.iGroupIndex, updateQuest.tiQuest.group_seq));
							}
						}
					}
				}
			}
		}
		
		// The row count passed here must match _listQuestsForSort, which CallbackAddQuestContent
		// indexes.
		scriptScrollView.Init(
			_listQuestsForSort.Count,
			P3PrefabMemoryPoolMgr.ePrefabType.QuestListObj,
			CallbackAddQuestContent);

		scriptScrollView.ResetPosition();
		
		if (scriptScrollView.verticalScrollBar != null)
		{
			// Restoring works like this: a tab left with 12 rows and rebuilt with 12 rows gets its
			// saved value back. A changed count, or fewer than 6 rows, scrolls to the top and
			// stores the new count.
			if (_aCurrQuestObjCount[(int)_currTabType] != _listQuestsForSort.Count || _listQuestsForSort.Count < 6)
			{
				_aCurrQuestObjCount[(int)_currTabType] = _listQuestsForSort.Count;
				scriptScrollView.verticalScrollBar.value = 0f;	
			}
			else
			{
				scriptScrollView.verticalScrollBar.value = _aCurrQuestListScrollValue[(int)_currTabType];
			}
		}
		
		// Skipped during Init, where InitComplete plays the animation once, and on in-place
		// refreshes where bEnter is false.
		if (_bIniting == false && bEnter == true)
		{
			PanelAddMoveObjects();
			scriptEnterExitMgr.OnEnter(false, true, null, null);
		}
	}
	
	void UpdateListContentsForAchievement(bool bEnter = true)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		ClearAllListContents();
		
		_listAchievementForSort.Clear();
		_dicAchievementGroup.Clear();
		_listAchievementGroupSNForReward.Clear();
		
		foreach (P3Achievement achievement in P3GameMgr.Instance.achievementMgr.dicAchievement.Values)
		{
			if (achievement.iTableIndex == 0)
				continue;
			
			// Achievements with missing or hidden table data are dropped before the state filter
			// runs.
			if (achievement.tiAchievement == null || achievement.tiAchievement.hide == 1)
				continue;
			
			if (_currSubTabAchievementState == eAchievementState._None ||
			    _currSubTabAchievementState == achievement.state ||
			    (_currSubTabAchievementState == eAchievementState.Open && achievement.state == eAchievementState.Complete)
			   )
			{}
			else
				continue;
						
			// Open achievements collapse to one per group, and the lowest max progress count wins.
			// Open steps needing 10 and 50 leave only the 10; on a tie the first one seen stays.
			if (achievement.state == eAchievementState.Open)
			{
				int iGroupIndex = achievement.tiAchievement.group_index;
				
				P3Achievement savedAchievement = null;
				
				if (_dicAchievementGroup.TryGetValue(iGroupIndex, out savedAchievement) == true)
				{
					int iProgressValue = achievement.GetMaxProgressCount();
					int iSavedProgressValue = savedAchievement.GetMaxProgressCount();
					
					if (iProgressValue < iSavedProgressValue)
					{
						_dicAchievementGroup.Remove(iGroupIndex);
						_dicAchievementGroup.Add(iGroupIndex, achievement);
					}
				}
				else
				{
					_dicAchievementGroup.Add(iGroupIndex, achievement);
				}
			}
			else
			{
				// Every non-Open achievement that passed the filter is listed, and each Complete
				// one adds its group serial once for the batch claim.
				_listAchievementForSort.Add(achievement);
				
				if (achievement.state == eAchievementState.Complete)
					if (_listAchievementGroupSNForReward.Contains(achievement.achievementGroupMgr.iSN) == false)
						_listAchievementGroupSNForReward.Add(achievement.achievementGroupMgr.iSN);
			}
		}
		
		// The group winners are appended, and the whole list is sorted together by
		// P3Achievement.Compare.
		foreach (P3Achievement groupAchievement in _dicAchievementGroup.Values)
		{
			_listAchievementForSort.Add(groupAchievement);
		}
		
		_listAchievementForSort.Sort(P3Achievement.Compare);
		
		scriptScrollView.Init(
			_listAchievementForSort.Count,
			P3PrefabMemoryPoolMgr.ePrefabType.QuestListObj,
			CallbackAddAchievementContent);
		
		scriptScrollView.ResetPosition();
		
		if (scriptScrollView.verticalScrollBar != null)
		{
			if (_aCurrQuestObjCount[(int)_currTabType] != _listQuestsForSort.Count || _listQuestsForSort.Count < 6)
			{
				_aCurrQuestObjCount[(int)_currTabType] = _listQuestsForSort.Count;
				scriptScrollView.verticalScrollBar.value = 0f;	
			}
			else
			{
				scriptScrollView.verticalScrollBar.value = _aCurrQuestListScrollValue[(int)_currTabType];
			}
		}
		
		if (_bIniting == false && bEnter == true)
		{
			PanelAddMoveObjects();
			scriptEnterExitMgr.OnEnter(false, true, null, null);
		}
	}
	
	void BackupCurrentTabScrollValue(eTabType tabType)
	{
		// Files the quest row count and the scroll bar value under the tab being left.
		_aCurrQuestObjCount[(int)tabType] = _listQuestsForSort.Count;
		_aCurrQuestListScrollValue[(int)tabType] = scriptScrollView.verticalScrollBar.value;
	}
	
	
	void UpdateTabButtons()
	{
		// Only the current tab gets the selected sprite and label color, so at most one tab looks
		// selected, and none while _currTabType is _None.
		for (eTabType tabIndex = eTabType.Daily; tabIndex < eTabType._End; ++tabIndex)
		{
			if (_currTabType == tabIndex)
			{
				aSpriteTabButtons[(int)tabIndex].spriteName = "BG_TabSelect01";
				aLabelTabButtons[(int)tabIndex].color = P3Constant.TabButtonLabelColorON;
			}
			else
			{
				aSpriteTabButtons[(int)tabIndex].spriteName = "BG_TabSelect00";
				aLabelTabButtons[(int)tabIndex].color = P3Constant.TabButtonLabelColorOFF;
			}
		}
	}
	
	void UpdateNoties()
	{
		// Daily and weekly badges read fixed slots of the quest manager's reward count array, and
		// the achievement badge reads the achievement manager's total. A zero count hides the
		// badge, and SetActive is called only when the state actually changes.
		for (int tabIndex = (int)eTabType.Daily; tabIndex < (int)eTabType._End; ++tabIndex)
		{
			int iNotyCount = 0;
			
			switch ((eTabType)tabIndex)
			{
			case eTabType.Daily:
				iNotyCount = P3GameMgr.Instance.questMgr.aQuestRewardCount[4];
				break;
			case eTabType.Weekly:
				iNotyCount = P3GameMgr.Instance.questMgr.aQuestRewardCount[5];
				break;
			case eTabType.Achievement:
				iNotyCount = P3GameMgr.Instance.achievementMgr.iAchievementRewardCount;
				break;
			}

			if (iNotyCount > 0)
			{
				if (aGoNoties[tabIndex].activeSelf == false)
					aGoNoties[tabIndex].SetActive(true);

				aLabelNoties[tabIndex].text = iNotyCount.ToString();
			}
			else
			{
				if (aGoNoties[tabIndex].activeSelf == true)
					aGoNoties[tabIndex].SetActive(false);
			}
		}
	}
	
	
	/////////////////////////////////////////////////////////////
	// Init
	/////////////////////////////////////////////////////////////
	public void Init()
	{
		// With the flag set, the tab selection below only records the tab and updates the buttons,
		// without building the list.
		_bIniting = true;
		
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
		// The enter direction depends on whether the previous main-scene mode was the quest mode.
		scriptEnterExitMgr.OnEnterReady(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Quest ? false : true);

		// A tab requested from elsewhere is used once and reset to _None; without a request the
		// daily tab opens.
		if (P3GlobalDatas.nextQuestTabType != eTabType._None)
		{
			switch (P3GlobalDatas.nextQuestTabType)
			{
			case eTabType.Daily :
				{
					OnClicked_TabButton_1();
				}
				break;
			case eTabType.Weekly :
				{
					OnClicked_TabButton_2();
				}
				break;
			case eTabType.Achievement :
				{
					OnClicked_TabButton_3();
				}
				break;
			}
					
			P3GlobalDatas.nextQuestTabType = eTabType._None;
		}
		else
		{
			OnClicked_TabButton_1();
		}
		
		StartCoroutine(InitComplete());
	}
	
	private IEnumerator InitComplete()
	{
		// The list is first built here, after two frame ends, and not in Init itself.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		// Calls the handler directly when toggleOpen is already on; otherwise it relies on the
		// value change to run it.
		if (toggleOpen.value == true)
		{
			OnClicked_ToggleOpen();
		}
		else
		{
			toggleOpen.value = true;
		}
		
		// Collects the rows just built, plays the enter animation, and only then clears _bIniting.
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnEnter(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Quest ? false : true, null, null);
		_bIniting = false;
	}
	
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		// Rebuilds the animator's object set from the current rows, so the exit moves what is on
		// screen, then passes on the target object and message to call when it finishes.
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}
	
	void PanelAddMoveObjects()
	{
		// Registers every row object currently held by the scroll view with the enter/exit
		// animator.
		foreach (UIListItem item in scriptScrollView.GetObjList())
		{
			scriptEnterExitMgr.AddMoveObjects(item.goTarget, false);
		}
	}
}
