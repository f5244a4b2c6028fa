/*
 * Fills one row of a dungeon floor list and handles that row's buttons. Init loads the dungeon
 * table row and the floor's clear-mission data, then sets the title, mission icons, enter lock,
 * needed DP, battle-skip button and optional floor reward. InitForChapterClearReward turns the
 * same row into a chapter reward row, hiding the floor part and clearing the dungeon reference.
 * Clicks are passed on to the tower panels through SendMessage or direct calls. NewClearEffect
 * plays newly cleared missions one by one and can claim the full reward itself. Event and normal
 * dungeons take separate branches, chosen each time by P3GlobalDatas.IsEventDungeon().
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Most members read _tiDungeon, _fcm or _eventfcm, so Init or InitForChapterClearReward must run
/// before any click handler or Update method is used.
/// </summary>
public class UIMapFloorMgr : MonoBehaviour
{
	/// <summary>
	/// Returns null before Init and after InitForChapterClearReward, which clears the dungeon
	/// reference.
	/// </summary>
	public P3TIDungeon GetTiDungeon() { return _tiDungeon; }
	
	public eTowerType towerType; //던전 타입
	public int	iChapterIndex; //챕터(요일) 인덱스
	public int	iFloorTableIndex; //1~50, 일반던전 10개 챕터, 2~50 고난도, 전승, 속성 던전은 10개 챕터
	public UISprite spriteFloorElement;

	public UILabel labelFloorIndex;
	public UILabel labelFloorName;
	
	/// <summary>
	/// Hidden by both Init methods and shown again only through EnableObjForSize.
	/// </summary>
	public GameObject goObjForSize = null;
	
	// 층버튼 정보표시
	public GameObject 	goFloorRoot;
	public UISprite		spriteTitleBG;
	public UISprite		spriteBG;
	public UISprite		spriteSelected;
	public GameObject	goNextFloorNoti;
	
	public GameObject 	goMissionRoot;
	
	public UIFloorMissionIconMgr scriptUIFloorMissionIconMgr_Reward;
	/// <summary>
	/// Every loop over this array starts at index 1, so slot 0 is never read; with the default five
	/// entries, mission slots 1 to 4 are used.
	/// </summary>
	public UIFloorMissionIconMgr[] aScriptUIFloorMissionIconMgr = new UIFloorMissionIconMgr[5];
	public UISprite spriteRewardReady;
	public UISprite spriteRewardReceived;
	
	public UIButton		buttonEnter;
	public UILabel		labelButtonEnter;
	
	public UISprite		spriteLock;
	public UILabel		labelButtonLock;
	
	// 전투 스킵
	public GameObject	goButtonBattleSimulation;
	public UIButton		buttonBattleSimulation;
	public UISprite		spriteBattleSimulationAddExp;
	public UILabel		labelBattleSimulationSuccRate;
	
	// 드래곤포인트 관련 정보
	public GameObject	goNeedDPRoot; 		
	public UILabel		labelNeedDP;
	
	// 보상 정보
	public GameObject 	goFloorClearRewardRoot;
	public UISprite spriteClearRewardBG;
	public UIFloorMissionIconMgr scriptUIFloorMissionIconMgr_FloorClearReward;
	public UISprite spriteFloorClearRewardReady;
	public UISprite spriteFloorClearRewardReceived;
	
	public GameObject 	goChapterClearRewardRoot; 
	public UILabel	 	labelChapterClearReward;
	public UIFloorMissionIconMgr scriptUIFloorMissionIconMgr_ChapterClearReward;
	public UISprite spriteChapterClearRewardReady;
	public UISprite spriteChapterClearRewardReceived;
	
	// etc
	public UISprite		spriteGo;

	// private value
	P3TIDungeon	_tiDungeon;
	
	/// <summary>
	/// Set by Init and used only by OnClicked_Enter, which sends _targetFunc to this object with
	/// the floor index.
	/// </summary>
	GameObject	_targetObject;
	string		_targetFunc;
	
	/// <summary>
	/// Filled by Init only for non-event dungeons; UpdateMission and NewClearEffect read it on the
	/// non-event branch.
	/// </summary>
	P3FloorClearMission		_fcm;
	
	/// <summary>
	/// Filled by Init only for event dungeons, taking the place of _fcm on every event branch.
	/// </summary>
	P3EventFloorClearMission	_eventfcm;
	
	/// <summary>
	/// At most one of these two is set at a time, because each setter nulls the other; the reward
	/// click handlers pass on whichever one is stored.
	/// </summary>
	P3Achievement			_achievementForClear;
	P3Quest					_questForClear;
	
	/// <summary>
	/// Worked out in Init, then read by UpdateBattleSimulationInfo to decide whether the skip
	/// button may appear at all.
	/// </summary>
	bool	_bEnableEnter;	
	bool	_bEnableBattleSimulation;

	// 이벤트 던전전용
	int _EventDungeonIndex; 

	/// <summary>
	/// Passes the entry to the panel that called Init, unless the tutorial takes over.
	/// </summary>
	void OnClicked_Enter()
	{
		// During the first scenario-clear tutorial the normal callback is skipped, and the
		// tutorial path loads the battle scene directly.
		if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.Scenario1_Clear)
		{
			OnClicked_ByTutorial();
			return;
		}
		
		// Nothing happens if Init was given a null target or function name. RequireReceiver makes
		// Unity log an error when no method of that name receives the message.
		if(_targetObject != null && _targetFunc != null)
		{
			P3GameMgr.Instance.eventDungeonMgr.curEventDungeonIndex = _EventDungeonIndex;
			_targetObject.SendMessage(_targetFunc, (int)iFloorTableIndex, SendMessageOptions.RequireReceiver);
		}
	}
	
	// 보상 받기
	void OnClicked_Reward()
	{
		// The event tower panel and the normal tower panel share the same message name. The one
		// used is chosen by the current dungeon mode, not by how the row was built.
		if (P3GlobalDatas.IsEventDungeon())
		{
			if (P3GlobalDatas.scriptPanelEventTowerMgr != null)
				P3GlobalDatas.scriptPanelEventTowerMgr.SendMessage("OnClicked_MissionReward", (int)iFloorTableIndex, SendMessageOptions.RequireReceiver);
		}
		else
		{
			if (P3GlobalDatas.scriptPanelTowerMgr != null)
				P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_MissionReward", (int)iFloorTableIndex, SendMessageOptions.RequireReceiver);
		}			
	}
	
	/// <summary>
	/// Also used as the click event of the floor clear reward icon when that reward is an
	/// achievement, not only for chapter rows.
	/// </summary>
	void OnClicked_ChapterClearReward_Achievement()
	{
		if (P3GlobalDatas.scriptPanelTowerMgr != null)
		{
			P3GlobalDatas.scriptPanelTowerMgr.Proc_ChapterClearReward(_achievementForClear);
		}
	}
	
	void OnClicked_ChapterClearReward_Quest()
	{
		if (P3GlobalDatas.scriptPanelTowerMgr != null)
		{
			P3GlobalDatas.scriptPanelTowerMgr.Proc_ChapterClearReward(_questForClear);
		}
	}
	
	#region __BATTLE_SIMULATION

	/// <summary>
	/// Takes the same steps as a normal entry but skips the target callback, then changes straight
	/// to the tactics scene.
	/// </summary>
	void OnClicked_ByTutorial()
	{
		Debug.Log("OnClicked_Enter_ByTutorial : " + _tiDungeon.floor);
		
        P3GlobalDatas.UpdateDungeonInfo(_tiDungeon);
		
		// Shows the DP cost as a negative gain over the enter button. The local DP value is only
		// reduced when no server is used.
		P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconDP, -_tiDungeon.dp, buttonEnter.transform);
		// 서버 값은 이미 변경함 (시나리오 클리어에서)
		if (!P3GlobalDatas.bUseServer) P3GameMgr.Instance.UpdateDP((int)P3GameMgr.Instance.iDP - _tiDungeon.dp);

        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
		
		// Records the current global table index as the last played index for this tower type.
		// Init compares it with each row to show spriteSelected.
		P3GameMgr.Instance.aLastPlayedFloorTableIndex[(int)P3GlobalDatas.currTowerType] = P3GlobalDatas.currTowerDungeonTableIndex;
		
		PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene", false);
	}
	
	///////////// 전투 생략 /////////////

	public void OnClicked_BattleSimulation()
	{		
		// Checks run in order, and any failure returns early: week expiry, skip availability, DP,
		// then party element. Only after all of them, and only with a server, does the skip go
		// ahead.
		Debug.Log("OnClicked_BattleSimulation : " + _tiDungeon.floor);

		// Week is 0 for dungeons that are not week-bound. Otherwise the stored week index must
		// match the week computed from server time, or the dungeon counts as expired and the daily
		// reset time is moved to now.
		if( _tiDungeon.week != 0 && 
			P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex != Util.GetCurrentP3WeekIndexFromServerTime())
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림"), 
                                              Util.NSL("기간이 만료되어 입장할 수 없습니다."), 
											  P3GlobalDatas.scriptPanelTowerMgr.gameObject, 
											  "OnClicked_WeekDungeonTimeOut");
			P3GameMgr.Instance.SetNextDailyResetTimeToNow(); //데일리 미션 갱신
			return;
		}
		
		#region //Check is It possible use battle simulation
		// When skipping is not allowed, the tower panel is asked to refresh its skip info instead
		// of running the skip.
		if (!P3GameMgr.Instance.CanUseBattleSimulation())   // 전투생략 가능 던전인지 체크
		{
			if (P3GlobalDatas.scriptPanelTowerMgr)
				P3GlobalDatas.scriptPanelTowerMgr.SendMessage("UpdateBattleSimulationInfo", SendMessageOptions.RequireReceiver);
			return;
		}
		#endregion

		// That call returns true when the DP is too low, and it shows its own warning.
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughDP(_tiDungeon.dp))
			return; 

		#region //Check isWrong party element
		// For Element towers, every filled party slot 1 to 4 must share the dungeon's element. The
		// first mismatch shows the notice and stops.
		if (_tiDungeon.tower_type == (int)eTowerType.Element &&  P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
		{
			P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
			for (int i = 1; i <= 4; ++i)
			{
				if (partyMgr.aMembers[i] != null)
				{
					if ((int)partyMgr.aMembers[i].tiCharacter.element_type != _tiDungeon.element_type)
					{
					    SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림"), 
							                                      Util.NSL("정수 던전은 던전과 같은 속성의 영웅만 입장할 수 있습니다."), 
					    							              SystemMsgMgr.Instance.gameObject, 
					    							              "CloseMessage");
						return;
					}
				}
			}
		}
		#endregion

		// Only the server path reaches OnClicked_BattleSimulatioinOk. Offline it shows a warning
		// and does nothing else.
		if (P3GlobalDatas.bUseServer)	//throw msgbox and wait server response
		{
			OnClicked_BattleSimulatioinOk();
		}
		else
		{
			SystemMsgMgr.Instance.ShowWarnningMessage_OfflineVersion();
		}
	}
	/// <summary>
	/// Reached from OnClicked_BattleSimulation only when bUseServer is true. Ends by asking the
	/// tower panel to run ProcBattleSimulation.
	/// </summary>
	void OnClicked_BattleSimulatioinOk()
	{
        P3GlobalDatas.UpdateDungeonInfo(_tiDungeon);

		// The DP cost animation plays only when the current DP covers the cost. For example, with
		// 8 DP and a cost of 10, no popup appears.
		if ((int)P3GameMgr.Instance.iDP >= _tiDungeon.dp)
			P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconDP, -_tiDungeon.dp, goButtonBattleSimulation.transform);

		// 서버 값은 이미 변경함
		if (!P3GlobalDatas.bUseServer) P3GameMgr.Instance.UpdateDP((int)P3GameMgr.Instance.iDP - _tiDungeon.dp);

		P3GameMgr.Instance.aLastPlayedFloorTableIndex[(int)P3GlobalDatas.currTowerType] = P3GlobalDatas.currTowerDungeonTableIndex;
					
		// Unlike entry, this goes to the tower panel directly and not to _targetObject.
		if (P3GlobalDatas.scriptPanelTowerMgr)
			P3GlobalDatas.scriptPanelTowerMgr.SendMessage("ProcBattleSimulation", SendMessageOptions.RequireReceiver);
	}
	
	#endregion
	
	/// <summary>
	/// Only switches goObjForSize on; both Init methods switch it off again.
	/// </summary>
	public void EnableObjForSize()
	{
		if (goObjForSize.activeSelf == false)
			goObjForSize.SetActive(true);
	}

	/// <summary>
	/// Builds a floor row. For event dungeons _iFloorTableIndex is the dungeon table row and
	/// eventFloor is the floor number shown and sent. Otherwise _iFloorTableIndex is used for both,
	/// and eventFloor is ignored. Call order matters: _tiDungeon must load first, _bEnableEnter
	/// must be set before UpdateEnterButtonInfo and UpdateBattleSimulationInfo, and the reward and
	/// background setup come last.
	/// </summary>
	public void Init(int _iFloorTableIndex, GameObject targetObject, string targetFunc, P3Achievement achievementForClearFloor, P3Quest questForClearFloor = null, int eventFloor = 0)
	{
		//UIPanelTowerMgr는 spriteGo 안가지고 있음 UIPanelEventTowerMgr가 가지고 있음.
		if (spriteGo != null) spriteGo.gameObject.SetActive(true);
		labelButtonEnter.enabled = false;
		
		if (goFloorRoot.activeSelf == false) goFloorRoot.SetActive(true);
		if (goChapterClearRewardRoot.activeSelf == true) goChapterClearRewardRoot.SetActive(false);
		if (goObjForSize.activeSelf == true) goObjForSize.SetActive(false);

        // Example: Init(30012, panel, "Enter", null, null, 3) in event mode loads table row 30012,
        // stores it in _EventDungeonIndex, and makes iFloorTableIndex 3.
        if (P3GlobalDatas.IsEventDungeon())
        {
			iFloorTableIndex = eventFloor;
			_EventDungeonIndex = _iFloorTableIndex;
			_tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, _EventDungeonIndex);
			towerType = (eTowerType)_tiDungeon.tower_type;
        }
        else
        {
			iFloorTableIndex = _iFloorTableIndex;
	        _tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, _iFloorTableIndex);
	        towerType = (eTowerType)_tiDungeon.tower_type;
        }
		
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		
		// Only one of _fcm and _eventfcm is loaded here. The other keeps any value from an earlier
		// Init.
		if (P3GlobalDatas.IsEventDungeon())
		{
			_eventfcm = P3GameMgr.Instance.eventDungeonMgr.GetEventFloorClearMission(iFloorTableIndex);
		}
		else
		{
			_fcm = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(iFloorTableIndex);
		}
		
		spriteFloorElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)_tiDungeon.element_type);

		// Event rows show their event floor number. Other rows show the table's floor field, not
		// the table index.
		if (P3GlobalDatas.IsEventDungeon())
		{
			int dungeonFloor = iFloorTableIndex;
			labelFloorIndex.text = dungeonFloor.ToString();
		}
		else
			labelFloorIndex.text = _tiDungeon.floor.ToString();
		
		string scenarioName = string.Empty;
		if (P3GlobalDatas.IsEventDungeon())
		{
			scenarioName = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonFloorName(eventFloor);
		}
		else
		{
			scenarioName = _tiDungeon.NSL_scenario_name();
		}
		
		// The estimated success rate picks the title markup: 100 or more leaves the name
		// uncoloured, 70 up to below 100 uses one colour tag, and anything lower uses another. For
		// example, 70.2 takes the middle case.
		float floorClearSuccRate = GetFloorClearSuccRate();
		
		if (floorClearSuccRate >= 100f)
			labelFloorName.text = string.Format("[c]{0}[/c]", scenarioName);
		else if (floorClearSuccRate >= 70f)
			labelFloorName.text = string.Format("[c][ffe900]{0}[-][/c]", scenarioName);
		else
			labelFloorName.text = string.Format("[c][ff0000]{0}[-][/c]", scenarioName);
		
		labelBattleSimulationSuccRate.text = string.Empty;

		// The highlight is fully shown for the last played floor and fully transparent for all
		// others.
		if (P3GlobalDatas.IsEventDungeon()){
			spriteSelected.alpha = (iFloorTableIndex == P3GameMgr.Instance.eventDungeonMgr.GetLastPlayedFloor()) ? 1f : 0f;
		} else {
			spriteSelected.alpha = (iFloorTableIndex == P3GameMgr.Instance.aLastPlayedFloorTableIndex[(int)towerType]) ? 1f : 0f;
		}
		
		// Only Normal towers flag the next floor. For example, if the highest cleared Normal floor
		// is 5, the row for floor 6 shows goNextFloorNoti.
		if (towerType == eTowerType.Normal && _tiDungeon.floor == (int)P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal] + 1)
			goNextFloorNoti.SetActive(true);
		else
			goNextFloorNoti.SetActive(false);
		
		// UpdateMission runs first so every slot is drawn. Newly cleared slots stay disabled until
		// NewClearEffect enables them with an effect.
		UpdateMission();

		// 새로 클리어 했는지 체크
		if(P3GlobalDatas.IsEventDungeon())
		{
			// When there are new clears, the tower panel is told to wait, and the effect coroutine
			// later clears that flag or claims the reward.
			if (_eventfcm.IsHaveNewClear()==true)
			{				
				if (P3GlobalDatas.scriptPanelTowerMgr != null)
					P3GlobalDatas.scriptPanelTowerMgr.SetWaitUntilNewCompleteMission(true);
				
				StartCoroutine(NewClearEffect());
			}
		}
		else
		{
			if (_fcm.IsHaveNewClear() == true)
			{				
				if (P3GlobalDatas.scriptPanelTowerMgr != null)
					P3GlobalDatas.scriptPanelTowerMgr.SetWaitUntilNewCompleteMission(true);
				
				StartCoroutine(NewClearEffect());
			}
		}
		

		// Entry rules: event and Normal floors open up to one floor past the highest cleared; for
		// example, after clearing 5, floors 1 to 6 are open. Elite, Week and Element floors need
		// their parents_index Normal floor to be cleared; for example, parents_index 10 needs
		// floor 10. Other tower types are always open.
		if (P3GlobalDatas.IsEventDungeon())
		{
			_bEnableEnter = (eventFloor <= (P3GameMgr.Instance.eventDungeonMgr.GetEventCleardMaxFloor()+1))? true : false;
		}
		else
		{
			switch(_tiDungeon.tower_type)
			{
			case (int)eTowerType.Normal:
				_bEnableEnter = (_tiDungeon.floor <= (int)P3GameMgr.Instance.aClearedMaxFloor[_tiDungeon.tower_type]+1) ? true : false;
				break;

			case (int)eTowerType.Elite:
				_bEnableEnter = (_tiDungeon.parents_index <= (int)P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal]) ? true : false;
				break;

			case (int)eTowerType.Week:
			case (int)eTowerType.Element:
				_bEnableEnter = (_tiDungeon.parents_index <= (int)P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal]) ? true : false;
				break;
				
			default:
				_bEnableEnter = true;
				break;
			}	
		}
		
		// Must come before UpdateBattleSimulationInfo, which may hide the enter button shown here
		// and show the skip button in its place.
		UpdateEnterButtonInfo(_bEnableEnter);
		
		UpdateNeedDP();
		UpdateBattleSimulationInfo();
		
		// The achievement wins when both are given. With neither, the floor reward area is hidden.
		if (achievementForClearFloor != null)
		{
			InitForClearFloorReward(achievementForClearFloor);
		}
		else if (questForClearFloor != null)
		{
			InitForClearFloorReward(questForClearFloor);
		}
		else
		{
			if (goFloorClearRewardRoot.activeSelf == true) goFloorClearRewardRoot.SetActive(false);	
		}

		// Open rows get a background and title colour for their tower type. Normal and unknown
		// types share the default look.
		if (_bEnableEnter)
		{
			switch((eTowerType)_tiDungeon.tower_type)
			{
				case eTowerType.Elite:
					spriteBG.spriteName = "BG_S_12R";
					spriteTitleBG.color = new Color(0.95686275f, 0.3137255f, 0.41568628f);
					spriteClearRewardBG.spriteName = "BG_S_10R";
					break;

				case eTowerType.Week:
					spriteBG.spriteName = "BG_S_12G";
					spriteTitleBG.color = new Color(0.21568628f, 0.76862746f, 0.26666668f);
					spriteClearRewardBG.spriteName = "BG_S_10G";
					break;

				case eTowerType.Element:
					spriteBG.spriteName = "BG_S_12B";
					spriteTitleBG.color = new Color(0.20392157f, 0.8117647f, 0.74509805f);
					spriteClearRewardBG.spriteName = "BG_S_10B";
					break;

				case eTowerType.Normal:
				default:
					spriteBG.spriteName = "BG_S_12";
					spriteTitleBG.color = new Color(0.8117647f, 0.48235294f, 0.20392157f);
					spriteClearRewardBG.spriteName = "BG_S_10";
					break;
			}
		}
		else
		{
			// Locked rows use the gray sprite set whatever their tower type.
			spriteBG.spriteName = "BG_S_12Gray";
			spriteTitleBG.color = Color.gray;
			spriteClearRewardBG.spriteName = "BG_S_10Gray";
		}
	}
	
	/// <summary>
	/// Turns the row into a chapter reward row. Normal towers look up an achievement by the
	/// chapter's floor range, and other towers look up a quest that also uses the week index.
	/// </summary>
	public void InitForChapterClearReward(eTowerType towerType, int iChapterIndex, int iChapterFirstFloorIndex, int iChapterLastFloorIndex, int iWeekIndex)
	{
		if (goFloorRoot.activeSelf == true) goFloorRoot.SetActive(false);
		if (goFloorClearRewardRoot.activeSelf == true) goFloorClearRewardRoot.SetActive(false);
		if (goChapterClearRewardRoot.activeSelf == false) goChapterClearRewardRoot.SetActive(true);
		if (goObjForSize.activeSelf == true) goObjForSize.SetActive(false);

		// The parameters share the names of fields, so this. is needed to store them.
		this.towerType = towerType;
		this.iChapterIndex = iChapterIndex;
		// With the floor index at 0 and no dungeon, UpdateBattleSimulationInfo returns at once for
		// this row.
		iFloorTableIndex = 0;
		_tiDungeon = null;
		
		if (towerType == eTowerType.Normal)
		{
			_questForClear = null;
			_achievementForClear = P3GameMgr.Instance.achievementMgr.GetAchievementForClearChapter(iChapterFirstFloorIndex, iChapterLastFloorIndex);
			labelChapterClearReward.text = _achievementForClear.tiAchievement.NSL_name();
			scriptUIFloorMissionIconMgr_ChapterClearReward.Init(_achievementForClear.tiAchievement);	
			// Complete shows the ready sprite and makes the icon claimable. RewardComplete shows
			// the received sprite and removes the click. Any other state disables the icon and
			// hides both sprites.
			switch(_achievementForClear.state)
			{
				case eAchievementState.Complete:
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetEnable();
					spriteChapterClearRewardReady.gameObject.SetActive(true);
					spriteChapterClearRewardReceived.gameObject.SetActive(false);
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetClickEvent(gameObject, "OnClicked_ChapterClearReward_Achievement");
						
					break;
				
				case eAchievementState.RewardComplete:
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetEnable();
					spriteChapterClearRewardReady.gameObject.SetActive(false);
					spriteChapterClearRewardReceived.gameObject.SetActive(true);
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetClickEvent(null, null);
						
					break;
					
				default:
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetDisable();
					spriteChapterClearRewardReady.gameObject.SetActive(false);
					spriteChapterClearRewardReceived.gameObject.SetActive(false);
					break;
			}
		}
		else
		{
			_questForClear = P3GameMgr.Instance.questMgr.GetQuestForClearChapter(towerType, iChapterFirstFloorIndex, iChapterLastFloorIndex, iWeekIndex);
			_achievementForClear = null;
			
			labelChapterClearReward.text = _questForClear.tiQuest.NSL_name();
			scriptUIFloorMissionIconMgr_ChapterClearReward.Init(_questForClear.tiQuest);	
			switch(_questForClear.state)
			{
				case eQuestState.Complete:
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetEnable();
					spriteChapterClearRewardReady.gameObject.SetActive(true);
					spriteChapterClearRewardReceived.gameObject.SetActive(false);
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetClickEvent(gameObject, "OnClicked_ChapterClearReward_Quest");
						
					break;
				
				case eQuestState.RewardComplete:
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetEnable();
					spriteChapterClearRewardReady.gameObject.SetActive(false);
					spriteChapterClearRewardReceived.gameObject.SetActive(true);
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetClickEvent(null, null);
						
					break;
					
				default:
					scriptUIFloorMissionIconMgr_ChapterClearReward.SetDisable();
					spriteChapterClearRewardReady.gameObject.SetActive(false);
					spriteChapterClearRewardReceived.gameObject.SetActive(false);
					break;
			}
		}
	}
	
	/// <summary>
	/// Shows the floor clear reward for an achievement with the same three-state rule as chapter
	/// rows, and stores it for the click handler.
	/// </summary>
	private void InitForClearFloorReward(P3Achievement achievementForClearFloor)
	{
		if (goFloorClearRewardRoot.activeSelf == false) goFloorClearRewardRoot.SetActive(true);
		
		_questForClear = null;
		_achievementForClear = achievementForClearFloor;			
		scriptUIFloorMissionIconMgr_FloorClearReward.Init(_achievementForClear.tiAchievement);	
		
		switch(_achievementForClear.state)
		{
			case eAchievementState.Complete:
				scriptUIFloorMissionIconMgr_FloorClearReward.SetEnable();
				spriteFloorClearRewardReady.gameObject.SetActive(true);
				spriteFloorClearRewardReceived.gameObject.SetActive(false);
				// Reuses the chapter handler, which passes the stored _achievementForClear to
				// Proc_ChapterClearReward.
				scriptUIFloorMissionIconMgr_FloorClearReward.SetClickEvent(gameObject, "OnClicked_ChapterClearReward_Achievement");
					
				break;
			
			case eAchievementState.RewardComplete:
				scriptUIFloorMissionIconMgr_FloorClearReward.SetEnable();
				spriteFloorClearRewardReady.gameObject.SetActive(false);
				spriteFloorClearRewardReceived.gameObject.SetActive(true);
				scriptUIFloorMissionIconMgr_FloorClearReward.SetClickEvent(null, null);
					
				break;
				
			default:
				scriptUIFloorMissionIconMgr_FloorClearReward.SetDisable();
				spriteFloorClearRewardReady.gameObject.SetActive(false);
				spriteFloorClearRewardReceived.gameObject.SetActive(false);
				break;
		}
	}
		
	/// <summary>
	/// Quest version of the overload above. It nulls the achievement, so only the quest is passed
	/// on when the icon is clicked.
	/// </summary>
	private void InitForClearFloorReward(P3Quest questForClearFloor)
	{
		if (goFloorClearRewardRoot.activeSelf == false) goFloorClearRewardRoot.SetActive(true);
		
		_achievementForClear = null;
		_questForClear = questForClearFloor;			
		scriptUIFloorMissionIconMgr_FloorClearReward.Init(_questForClear.tiQuest);	
		
		switch(_questForClear.state)
		{
			case eQuestState.Complete:
				scriptUIFloorMissionIconMgr_FloorClearReward.SetEnable();
				spriteFloorClearRewardReady.gameObject.SetActive(true);
				spriteFloorClearRewardReceived.gameObject.SetActive(false);
				scriptUIFloorMissionIconMgr_FloorClearReward.SetClickEvent(gameObject, "OnClicked_ChapterClearReward_Quest");
					
				break;
			
			case eQuestState.RewardComplete:
				scriptUIFloorMissionIconMgr_FloorClearReward.SetEnable();
				spriteFloorClearRewardReady.gameObject.SetActive(false);
				spriteFloorClearRewardReceived.gameObject.SetActive(true);
				scriptUIFloorMissionIconMgr_FloorClearReward.SetClickEvent(null, null);
					
				break;
				
			default:
				scriptUIFloorMissionIconMgr_FloorClearReward.SetDisable();
				spriteFloorClearRewardReady.gameObject.SetActive(false);
				spriteFloorClearRewardReceived.gameObject.SetActive(false);
				break;
		}
	}
	
	/// <summary>
	/// Redraws the mission slots and the full-clear reward icon from the stored mission data.
	/// NewClearEffect calls it again once all new clears have played.
	/// </summary>
	void UpdateMission()
	{
		if (P3GlobalDatas.IsEventDungeon())
		{
			// 미션
			for (int i=1;i < aScriptUIFloorMissionIconMgr.Length;i++)
			{
				// An event slot is hidden when there is no mission data, its reward count is zero
				// or below, or its aRewardTrue flag is off.
				if (_eventfcm == null || _eventfcm.aRewardCount[i] <= 0 || !_eventfcm.aRewardTrue[i])
				{
					aScriptUIFloorMissionIconMgr[i].gameObject.SetActive(false);
					continue;
				}
				
				aScriptUIFloorMissionIconMgr[i].gameObject.SetActive(true);
				aScriptUIFloorMissionIconMgr[i].Init(_eventfcm.aTiItem[i],_eventfcm.aRewardType[i],_eventfcm.aRewardCount[i]);
				
				// A slot is enabled only when it is cleared and not newly cleared. A fresh clear
				// stays dimmed so NewClearEffect can light it later.
				if (_eventfcm.IsClear(i) && _eventfcm.IsNewClear(i) == false)
				{
					aScriptUIFloorMissionIconMgr[i].SetEnable();
				}
				else
				{
					aScriptUIFloorMissionIconMgr[i].SetDisable();
				}
			}
			
			// The reward icon is claimable only when all missions are complete and no new clears
			// are still waiting. If already received, it shows the received mark and gets no click
			// event.
			if (_eventfcm.RewardCount > 0 || _eventfcm.bRewardTrue)
			{
				scriptUIFloorMissionIconMgr_Reward.gameObject.SetActive(true);
				scriptUIFloorMissionIconMgr_Reward.Init(_eventfcm.tiItem_Reward,_eventfcm.RewardType, _eventfcm.RewardCount);

				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(false);
				
				if (_eventfcm.IsComplete() == true && _eventfcm.IsHaveNewClear() == false)
				{
					scriptUIFloorMissionIconMgr_Reward.SetEnable();
					
					if (_eventfcm.IsRewardRecevied() == true)
					{
						spriteRewardReceived.gameObject.SetActive(true);
					}
					else
					{
						spriteRewardReady.gameObject.SetActive(true);
						scriptUIFloorMissionIconMgr_Reward.SetClickEvent(gameObject, "OnClicked_Reward");
					}
				}
				else
				{
					scriptUIFloorMissionIconMgr_Reward.SetDisable();
				}
			}
			else
			{
				scriptUIFloorMissionIconMgr_Reward.gameObject.SetActive(false);
				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(false);
			}
		}
		else
		{
			// 미션
			for (int i=1;i < aScriptUIFloorMissionIconMgr.Length;i++)
			{
				// A normal slot is shown only when it has a drop item.
				if (_fcm == null || _fcm.aTiItemDrop[i] == null)
				{
					aScriptUIFloorMissionIconMgr[i].gameObject.SetActive(false);
					continue;
				}
				
				aScriptUIFloorMissionIconMgr[i].gameObject.SetActive(true);
				aScriptUIFloorMissionIconMgr[i].Init(_fcm.aTiItemDrop[i]);
				
				if (_fcm.IsClear(i) == true && _fcm.IsNewClear(i) == false)
				{
					aScriptUIFloorMissionIconMgr[i].SetEnable();
				}
				else
				{
					aScriptUIFloorMissionIconMgr[i].SetDisable();
				}
			}
			
			// The normal branch keys the reward icon on a reward drop item being present, and
			// otherwise follows the same claim rule as the event branch.
			if (_fcm.tiItemDrop_Reward != null)
			{
				scriptUIFloorMissionIconMgr_Reward.gameObject.SetActive(true);
				scriptUIFloorMissionIconMgr_Reward.Init(_fcm.tiItemDrop_Reward);

				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(false);
				
				if (_fcm.IsComplete() == true && _fcm.IsHaveNewClear() == false)
				{
					scriptUIFloorMissionIconMgr_Reward.SetEnable();
					
					if (_fcm.IsRewardRecevied() == true)
					{
						spriteRewardReceived.gameObject.SetActive(true);
					}
					else
					{
						spriteRewardReady.gameObject.SetActive(true);
						scriptUIFloorMissionIconMgr_Reward.SetClickEvent(gameObject, "OnClicked_Reward");
					}
				}
				else
				{
					scriptUIFloorMissionIconMgr_Reward.SetDisable();
				}
			}
			else
			{
				scriptUIFloorMissionIconMgr_Reward.gameObject.SetActive(false);
				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Waits half a second, then plays each newly cleared slot half a second apart. The effect is
	/// placed at the slot's position with z set to -50. If any slot was new and all missions are
	/// now complete, it plays the effect on the reward icon, redraws, claims the reward through
	/// OnClicked_Reward and unblocks input. Otherwise it tells the tower panel to stop waiting.
	/// </summary>
	IEnumerator NewClearEffect()
	{
		yield return new WaitForSeconds(.5f);
		
		if (P3GlobalDatas.IsEventDungeon())
		{
			int iNewClearCount = 0;
			
			// The loop stops only when GetNewClearSlot returns zero or less. It counts how many
			// slots were played so the full-reward branch below runs only after at least one new
			// clear.
			for (int iNewClearSlot = _eventfcm.GetNewClearSlot();
				iNewClearSlot > 0;
				iNewClearSlot = _eventfcm.GetNewClearSlot())
			{
				iNewClearCount++;
				
				Transform trans = aScriptUIFloorMissionIconMgr[iNewClearSlot].gameObject.transform;
				GameObject goFX = MemoryPool.instance.AddObject("fx_new/mission_clear_01", trans.parent);
				goFX.transform.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, -50);
				
				aScriptUIFloorMissionIconMgr[iNewClearSlot].SetEnable();
				
				yield return new WaitForSeconds(.5f);
			}
			
			// The reward is claimed automatically here, not by a click on the icon.
			if (iNewClearCount > 0 && _eventfcm.IsComplete() == true)
			{
				GameObject goFX = MemoryPool.instance.AddObject("fx_new/mission_clear_01", this.scriptUIFloorMissionIconMgr_Reward.gameObject.transform.parent);
				goFX.transform.localPosition = new Vector3(0, 0, -50);
					
				UpdateMission();
				
				yield return new WaitForSeconds(.5f);

				OnClicked_Reward();
				PanelBorderMgr.Instance.BlockInput(false);
			}
			else
			{ 
				// Reached when no slot was new or missions remain incomplete.
				if (P3GlobalDatas.scriptPanelTowerMgr != null)
					P3GlobalDatas.scriptPanelTowerMgr.SetWaitUntilNewCompleteMission(false);					
			}
		}
		else
		{
			
			// Same sequence as the event branch, run on _fcm.
			int iNewClearCount = 0;
			
			for (int iNewClearSlot = _fcm.GetNewClearSlot();
				iNewClearSlot > 0;
				iNewClearSlot = _fcm.GetNewClearSlot())
			{
				iNewClearCount++;
				
				Transform trans = aScriptUIFloorMissionIconMgr[iNewClearSlot].gameObject.transform;
				GameObject goFX = MemoryPool.instance.AddObject("fx_new/mission_clear_01", trans.parent);
				goFX.transform.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, -50);
				
				aScriptUIFloorMissionIconMgr[iNewClearSlot].SetEnable();
				
				yield return new WaitForSeconds(.5f);
			}
			
			if (iNewClearCount > 0 && _fcm.IsComplete() == true)
			{
				GameObject goFX = MemoryPool.instance.AddObject("fx_new/mission_clear_01", this.scriptUIFloorMissionIconMgr_Reward.gameObject.transform.parent);
				goFX.transform.localPosition = new Vector3(0, 0, -50);
					
				UpdateMission();
				
				yield return new WaitForSeconds(.5f);

				OnClicked_Reward();
				PanelBorderMgr.Instance.BlockInput(false);
			}
			else
			{ 
				if (P3GlobalDatas.scriptPanelTowerMgr != null)
					P3GlobalDatas.scriptPanelTowerMgr.SetWaitUntilNewCompleteMission(false);					
			}
		}
	}
	
	/// <summary>
	/// Event dungeons ask the event manager for the DP by floor number; others use the dungeon
	/// table's dp.
	/// </summary>
	void UpdateNeedDP()
	{
		if (P3GlobalDatas.IsEventDungeon())
		{
			int needdp = P3GameMgr.Instance.eventDungeonMgr.GetNeedDP(iFloorTableIndex);
			labelNeedDP.text = needdp.ToString();
		}
		else
			labelNeedDP.text = _tiDungeon.dp.ToString();
	}
	
	/// <summary>
	/// Needs _tiDungeon, because it reads tower_type. When open it shows the enter button and DP
	/// cost and picks a button sprite by tower type. When locked it shows the lock sprite with the
	/// floor that unlocks it.
	/// </summary>
	public void UpdateEnterButtonInfo(bool bEnableEnter)
	{
		if (bEnableEnter == true)
		{
			if (buttonEnter.gameObject.activeSelf == false) buttonEnter.gameObject.SetActive(true);
			if (spriteLock.gameObject.activeSelf == true) spriteLock.gameObject.SetActive(false);
			if (goNeedDPRoot.activeSelf == false) goNeedDPRoot.SetActive(true);

			switch((eTowerType)_tiDungeon.tower_type)
			{
				case eTowerType.Elite: 
					buttonEnter.normalSprite = "UI_Button_01_Red"; 
					break;

				case eTowerType.Week: 
					buttonEnter.normalSprite = "UI_Button_01_Green"; 
					break;

				case eTowerType.Element: 
					buttonEnter.normalSprite = "UI_Button_01_Blue"; 
					break;

				case eTowerType.Normal:
				default:
					buttonEnter.normalSprite = "UI_Button_01_Green";
					break;				
			}
			
			labelButtonEnter.text = Util.NSL("입장");
		}
		else
		{
			if (buttonEnter.gameObject.activeSelf == true) buttonEnter.gameObject.SetActive(false);
			if (spriteLock.gameObject.activeSelf == false) spriteLock.gameObject.SetActive(true);
			if (goNeedDPRoot.activeSelf == true) goNeedDPRoot.SetActive(false);

			// Event rows show their own floor number. Other rows show parents_index, the Normal
			// floor named in the entry rule.
			if (P3GlobalDatas.IsEventDungeon())
			{
				labelButtonLock.text = string.Format(Util.NSL("이벤트\n{0}층"), iFloorTableIndex);
			}
			else
			{
				labelButtonLock.text = string.Format(Util.NSL("스토리\n{0}층"), _tiDungeon.parents_index);
			}
		}
	}
	
	/// <summary>
	/// Recomputes whether the skip button replaces the enter button. It returns at once for chapter
	/// rows.
	/// </summary>
	public void UpdateBattleSimulationInfo()
	{
		if (_tiDungeon == null) return;

		_bEnableBattleSimulation = false;
		
		// With the global skip switch off, skipping stays disabled. The four main tower types also
		// need the floor's monster clear flag, and any other type is allowed.
		if (P3GlobalDatas.bUsingBattleSimulation)
		{
			switch((eTowerType)_tiDungeon.tower_type)
			{
				case eTowerType.Normal:
				case eTowerType.Elite:
				case eTowerType.Week:
				case eTowerType.Element:
					if (P3GameMgr.Instance.GetFloorMonsterClearFlag((eTowerType)_tiDungeon.tower_type, _tiDungeon.floor) == true)
					{
						_bEnableBattleSimulation = true;
					}				
					break;
			
				default:
					_bEnableBattleSimulation = true;
			break;
			}		
		}
		
		// Event dungeons never offer skipping, whatever was worked out above.
		if (P3GlobalDatas.IsEventDungeon()) _bEnableBattleSimulation = false;
		
		// Locked rows always hide the skip button. The enter button there was already hidden by
		// UpdateEnterButtonInfo.
		if (_bEnableEnter)
		{
			if (_bEnableBattleSimulation)
			{
				if (buttonEnter.gameObject.activeSelf == true) buttonEnter.gameObject.SetActive(false);
				if (goButtonBattleSimulation.gameObject.activeSelf == false) goButtonBattleSimulation.gameObject.SetActive(true);
					
				// Modes other than Normal use the second skip sprite and show the extra-exp
				// marker.
				if (P3GlobalDatas.currBattleSimulationMode == (eBattleSimulationMode)eBattleSimulationMode.Normal)
				{
					buttonBattleSimulation.normalSprite = "UI_Button_BattleSkip01";
					spriteBattleSimulationAddExp.enabled = false;
				}
				else
				{
					buttonBattleSimulation.normalSprite = "UI_Button_BattleSkip02";		
					spriteBattleSimulationAddExp.enabled = true;
				}					
			}
			else
			{
				if (buttonEnter.gameObject.activeSelf == false) buttonEnter.gameObject.SetActive(true);
				if (goButtonBattleSimulation.gameObject.activeSelf == true) goButtonBattleSimulation.gameObject.SetActive(false);
			}
		}
		else
		{
			if (goButtonBattleSimulation.gameObject.activeSelf == true) goButtonBattleSimulation.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Estimates a clear chance from 1 to 100 by comparing the current party's power with the
	/// dungeon's monsters. It returns 0 when there is no dungeon or no current party, so such rows
	/// get the lowest title colour.
	/// </summary>
	float GetFloorClearSuccRate()
	{
		if (_tiDungeon == null || P3GameMgr.Instance.partyListMgr.currentPartyMgr == null) return 0;
		
		float successRate = 0f;
		float partyPower = 0f;
		float monsterPower = 0f;
		
		// Party slots 1 to 4 are summed, skipping empty slots and characters with job index 0.
		for (int i=1;i<=4;++i)
		{
			P3Character Character = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i];
			if (Character == null || Character.iJobIndex == 0) continue;
			
			float characterGrade = (float)Character.tiCharacter.grade;
			float characterLevel = (float)Character.iLevel;
			float characterEnchant = (float)Character.iEnchantLevel;
			
			float power = 0;
			// Base power depends only on grade, then grows by 13% of base per level above 1 and by
			// 5% per enchant. For example, grade 1 gives 130+300+80=510; level 11 makes it
			// 510+663=1173; enchant 2 makes it 1173+117.3=1290.3.
			power = 130f * Mathf.Pow(1.3f, characterGrade-1) + (100f * Mathf.Pow(1.15f, characterGrade-1) * 3f * Mathf.Pow(1.25f, characterGrade-1)) + (80f * Mathf.Pow(1.15f, characterGrade-1));
			power = power + power * 0.13f * (characterLevel - 1);
			power = power + power * characterEnchant * 0.05f;
			partyPower += power;
		}
		
		// Monsters use the same formula, starting from index 1. If the mob array has one entry or
		// none, monsterPower stays 0; the division then gives infinity, which the clamp turns into
		// 100.
		for (int i=1;i < _tiDungeon.aDungeonMobs.Length; ++i)
		{	
			float mobGrade = (float)_tiDungeon.aDungeonMobs[i].grade;	
			float mobLevel = (float)_tiDungeon.aDungeonMobs[i].level;
			float mobEnchant = (float)_tiDungeon.aDungeonMobs[i].enchant;
			
			float power = 0;
			power = 130f * Mathf.Pow(1.3f, mobGrade-1) + (100f * Mathf.Pow(1.15f, mobGrade-1) * 3f * Mathf.Pow(1.25f, mobGrade-1)) + (80f * Mathf.Pow(1.15f, mobGrade-1));
			power = power + power * 0.13f * (mobLevel - 1);
			power = power + power * mobEnchant * 0.05f;
			monsterPower += power;
		}
		
		// Scales monster power down for the early Normal floors: 0.2 on floor 1, 0.4 on floors 2
		// to 6, 0.6 on floors 7 to 9, and 0.9 for later floors and all other tower types.
		float c = 0.9f;
		if (_tiDungeon.tower_type == (int)eTowerType.Normal)
		{
			if ((int)_tiDungeon.floor == 1)
				c = 0.2f;
			else if ((int)_tiDungeon.floor >= 2 && (int)_tiDungeon.floor <= 6)
				c = 0.4f;
			else if ((int)_tiDungeon.floor >= 7 && (int)_tiDungeon.floor <= 9)
				c = 0.6f;
			else
				c = 0.9f;
		}
		
		
		// The power ratio is cubed. For example, with party power 0.8 times monster power and c
		// 0.9: 0.8/0.9=0.889, cubed 0.702, giving 70.2.
		successRate = Mathf.Pow(partyPower / (monsterPower * c), 3f);
		successRate *= 100f;
		
		// The result is kept between 1 and 100, so any floor with a party has at least a 1%
		// estimate.
		if(successRate > 100f)
			successRate = 100f;
		else if(successRate < 1f)
			successRate = 1f;
		
		return successRate;
	}
}
