using UnityEngine;

//-----------------------------------------------------------------------
// 이 클래스는 각 단위 튜토리얼 컨텐츠 확인용으로 만든 클래스입니다.
// 튜토리얼 서버와 완벽하게 호환되는 상태나, 최초 획득 보상들이 지급되지 않는 간단한 부분이 있으며 
// 요구하는 최초 상태 수치의 강화, 진화, 스킬 레벨업 등 제한된 테스트를 포함하고 있습니다.
//-----------------------------------------------------------------------

public partial class PanelTutorialMgr : MonoBehaviour
{
	static private PanelTutorialMgr instance;
	static public PanelTutorialMgr Instance
	{
		get
		{
			// Created lazily under the system message object and kept across scene loads; the new
			// object takes its parent's layer so it renders with that UI.
			if(instance == null)
			{
				GameObject goPanelTutorial = Util.AddPrefabsObject("Tutorial/prefPanelTutorial", SystemMsgMgr.Instance.gameObject.transform);
				goPanelTutorial.name = "_PanelTutorial";
				instance = goPanelTutorial.GetComponent<PanelTutorialMgr>();
				instance.gameObject.layer = instance.transform.parent.gameObject.layer;
				DontDestroyOnLoad(goPanelTutorial);
			}
			
			return instance;
		}
	}

	static public bool isRunning = false;
	
	static public eTutorialType currTutorialType = eTutorialType._None;
	static public eTutorialBoolType currTutorialBoolType = eTutorialBoolType._None;
	
	static public bool isReloginForTutorialUserLevel1Complete = false;
	
	public UITutorialTextBoxMgr scriptUITutorialTextBoxMgr;
	public UITutorialButtonBoxMgr scriptUITutorialButtonBoxMgr;
	
	public GameObject goSpriteSelectBox2Root;
	public UISprite spriteSelectBox2;
	public GameObject[] aGoSpriteSelectBoxRoot = new GameObject[5];
	public UISprite[] aSpriteSelectBox = new UISprite[5];	// 1] 튜토리얼 진행 중이 아닐 때 대화 박스 위에 표시 됨 2] 이벤트 영역

	public GameObject goPanel;
	public GameObject goTextBox;
	public UISprite spriteTextBoxBG;
	public UISprite spriteTextBoxBG2;	// 대화 박스가 배틀 그라운드를 가릴 경우 사용
	public UILabel labelTextBox;
	public GameObject goTutorialRunning;
	public GameObject goTextTutorialSkipButton;
	
	public GameObject goItemChangeRoot;
	public GameObject goItemChangeArrow;
	public GameObject goItem1Root;
	public GameObject goItem2Root;
	public UIItemIconMgr itemIconMgr1;
	public UIItemIconMgr itemIconMgr2;
	public GameObject goItemSelectBox1;
	public GameObject goItemSelectBox2;
	
	private GameObject[] _aSelectBoxTargetObject = new GameObject[8];
	private string[] _aSelectBoxTargetFunc = new string[8];
	
	private GameObject _targetObject;
	private string _targetFunc;
	
	private GameObject _lastGoSpriteSelectBoxRoot;
	private UISprite _lastSpriteSelectBox;
	
	private GameObject _continueTargetObject;
	private string _continueTargetFunc;
	
	private UIInputUserNicknameMgr _scriptUIInputUserNickname;

	private eTutorialType _skipResultTutorialType;


	public P3NetworkMgr _networkMgr
	{
		get
		{ 
			return P3NetworkMgr.Instance;
		}
	}
	
	/// <summary>
	/// Starts every sub-panel hidden and then deactivates the whole panel, so nothing is shown
	/// until CheckAndShowTutorial turns it on.
	/// </summary>
	private void Awake()
	{
		if(scriptUITutorialTextBoxMgr.gameObject.activeSelf)
		{
			scriptUITutorialTextBoxMgr.gameObject.SetActive(false);	
		}
		
		if(scriptUITutorialButtonBoxMgr.gameObject.activeSelf)
		{
			scriptUITutorialButtonBoxMgr.gameObject.SetActive(false);	
		}
		
		if(goTextBox.activeSelf)
		{
			goTextBox.SetActive(false);
		}
		
		HideTutorialRunning();
		HideTutorialSkipButton();
		
		HideSelectBox();
		
		HideItemChange();
		
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);	
		}
	}
	
	void OnEnable()
	{
		// The network manager is only checked, not created, so enabling the panel never builds it
		// as a side effect.
		if(P3NetworkMgr.isExist)
		{
			P3NetworkMgr.Instance.SetNetworkObject(eNetworkObjectType.Tutorial, RecvEvent);	// P3NetworkMgr에 NetworkMgr설정
		}
	}
	
	void OnDisable()
	{
		if(P3NetworkMgr.isExist)
		{
			P3NetworkMgr.Instance.SetNetworkObject(eNetworkObjectType.Tutorial, null);	// P3NetworkMgr에 NetworkMgr이벤트 받는 핸들러 지우기
		}
	}
	
	/// <summary>
	/// Resets the static running flags; currTutorialBoolType is left as it is.
	/// </summary>
	public static void Clear()
	{
		isRunning = false;
		currTutorialType =  eTutorialType._None;
		isReloginForTutorialUserLevel1Complete = false;
	}

	/// <summary>
	/// Returns false without touching any state when tutorials are turned off or the step may not
	/// open; otherwise shows the step and returns true.
	/// </summary>
	static public bool CheckAndShowTutorial(eTutorialType tutorialType, GameObject targetObject = null, string targetFunc = null)
	{
		if(P3TutorialMgr.DEFINE_USE_TUTORIAL == false)
		{
			return false;
			
		}
		
		if(P3TutorialMgr.TryOpenTutorial(tutorialType) == false)
		{
			return false;
		}
		
		// Steps numbered below 299 belong to the first group; when no original instance has been
		// saved yet, the game manager is swapped for a tutorial-only one so those steps can be
		// replayed even if the last segment was never finished.
		if((int)tutorialType < 299)
		{
			// 시간 순으로 Tutorial을 진행 할 경우, 마지막 seg(299번 3scene)을 마치지 못할 경우 계속 진행 할 수 없음
			// 따라서 마지막 seg를 진행하지 못하고 종료되었을 경우, 바로 Tutorial을 진행할 수 있도록 별도의 instance를 생성함
			
			if(P3GameMgr.originalInstance == null)
			{
				P3GameMgr.ChangeInstanceForTutorialGroup1();
				SetP3GameMgrForTutorial();
			}
		}
		
		// Activating the panel runs OnEnable and registers the network handler; per the existing
		// note this also leads to the scene change, so it must happen before ShowTutorial.
		if(Instance.gameObject.activeSelf == false)
		{
			Instance.gameObject.SetActive(true);	// 이 곳에서 Ready 가 호출이되서 Scene이 바뀌게 됨
		}

		Instance.ShowTutorial(tutorialType, targetObject, targetFunc);
		
		return true;
	}

	/// <summary>
	/// Applies the local effects of one tutorial step without the server. Cases assume the steps
	/// before them already ran, for example party slots 1 and 2 being filled by the _None case.
	/// </summary>
	static public void OfflineReward(eTutorialType tutorialType)
	{
		switch(tutorialType)
		{
		case eTutorialType._None:
			P3GameMgr.Instance.partyListMgr.SetCurrentParty(1);
			
			P3Character mainCharacter = null;
			// Summoned with false as the second argument, then placed in party 1, slots 1 and 2.
			mainCharacter = P3GameMgr.Instance.SummonNewCharacter(241, false);		// 에르시아(241)
			P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].UpdateMember(1, mainCharacter);
			mainCharacter = P3GameMgr.Instance.SummonNewCharacter(43, false);		// 모리아(43)
			P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].UpdateMember(2, mainCharacter);
			P3GameMgr.Instance.iBattleSimulationTicket = 3;
			break;
			
		case eTutorialType.InputUserNickName:
			P3GameMgr.Instance.bScenarioProloguePlayed = true;
			if (P3GameMgr.originalInstance != null)
			{
				P3GameMgr.Instance.account.userNickName = P3GameMgr.originalInstance.account.userNickName;
			}
			break;
			
		case eTutorialType.Scenario1_Clear:
			P3GameMgr.Instance.aClearedMaxFloor[1] = 1;
			P3GameMgr.Instance.aLastPlayedFloorTableIndex[1] = 1;
			
			P3FloorClearMission floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(1);
			floorClearMission.aClearFlags[1] = true;
			
			// Gold is added in two parts, 200 and then 75, for a total of 275 for this step.
			P3GameMgr.Instance.iGold += 200;

			P3Character memberCharacter;

			memberCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[1];
			memberCharacter.iLevel = 1;
			memberCharacter.iExp = 25;
			memberCharacter.UpdateStat();

			memberCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[2];
			memberCharacter.iLevel = 1;
			memberCharacter.iExp = 25;
			memberCharacter.UpdateStat();

			P3GameMgr.Instance.account.AddUserExp(100);

			P3GameMgr.Instance.iGold += 75;
			P3GameMgr.Instance.iLastScenarioPrologue = 1;
			P3GameMgr.Instance.iLastScenarioEpilogue = 1;
			break;
			
		case eTutorialType.HeroSummon:
			P3GameMgr.Instance.SummonNewCharacter(78, false);	// 미사(78)
			break;
			
		case eTutorialType.GetPartyMemberA:
			P3GameMgr.Instance.partyListMgr.SetCurrentParty(1);
			
			P3Character newCharacter = null;
			// Takes the first character with job 78 found in the dictionary; if none exists, a
			// null member is passed to slot 3.
			foreach(P3Character tempCharacter in P3GameMgr.Instance.dicCharacters.Values)
			{
				if(tempCharacter != null && tempCharacter.iJobIndex == 78)	// 미사(78)
				{
					newCharacter = tempCharacter;
					break;
				}
			}
			P3GameMgr.Instance.partyListMgr.currentPartyMgr.UpdateMember(3, newCharacter);			
			break;
			
		case eTutorialType.Scenario2_Clear:
			P3GameMgr.Instance.aClearedMaxFloor[1] = 2;
			P3GameMgr.Instance.aLastPlayedFloorTableIndex[1] = 2;
			
			floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(2);
			floorClearMission.aClearFlags[1] = true;
			
			// Adds 210 and later 90, for 300 gold in this step.
			P3GameMgr.Instance.iGold += 210;

			memberCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[1];
			memberCharacter.iLevel = 2;
			memberCharacter.iExp = 11;
			memberCharacter.UpdateStat();

			memberCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[2];
			memberCharacter.iLevel = 2;
			memberCharacter.iExp = 11;
			memberCharacter.UpdateStat();

			memberCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[3];
			memberCharacter.iLevel = 1;
			memberCharacter.iExp = 26;
			memberCharacter.UpdateStat();

			P3GameMgr.Instance.account.AddUserExp(103);

			P3GameMgr.Instance.iGold += 90;
			P3GameMgr.Instance.iLastScenarioPrologue = 2;
			P3GameMgr.Instance.iLastScenarioEpilogue = 2;
			break;
			
		case eTutorialType.Scenario2_Complete:
			floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(2);
			floorClearMission.bRecvReward = true;
			
			P3GameMgr.Instance.iJewel += 1;
			break;

		// Has no offline effect; listed so the replay order stays complete.
		case eTutorialType.ChapterReward:
			break;
			
		case eTutorialType.HeroSummon2:
			P3GameMgr.Instance.SummonNewCharacter(242, false);	// 쿠로하(242)
			break;
			
		case eTutorialType.GetPartyMemberB:
			P3GameMgr.Instance.partyListMgr.SetCurrentParty(1);
			
			P3Character newCharacter2 = null;
			// Takes the first character with job 242; a null is put in slot 4 if none was
			// summoned.
			foreach(P3Character tempCharacter in P3GameMgr.Instance.dicCharacters.Values)
			{
				if(tempCharacter != null && tempCharacter.iJobIndex == 242)	// 쿠로하(242)
				{
					newCharacter2 = tempCharacter;
					break;
				}
			}
			P3GameMgr.Instance.partyListMgr.currentPartyMgr.UpdateMember(4, newCharacter2);			
			break;
		}
	}
	
    static public void SetP3GameMgrForTutorial()
	{
		// Replays every offline reward up to the saved step, in step order, so the starting party,
		// floors, gold and experience match what an online player would have at that point. Each
		// call adds to the current values, so running this twice doubles the gold and experience.
		eTutorialType tutorialTypeFlag = P3TutorialMgr.GetTutotialTypeFlag();
		
		// Compares against the numeric value of _None, which holds for every flag at or above it.
		if((int)tutorialTypeFlag >= (int)eTutorialType._None)		OfflineReward(eTutorialType._None);
		if((int)tutorialTypeFlag >= 1)		OfflineReward(eTutorialType.InputUserNickName);
		
		if((int)tutorialTypeFlag >= 100)		OfflineReward(eTutorialType.Scenario1_Clear);
		if((int)tutorialTypeFlag >= 101)		OfflineReward(eTutorialType.HeroSummon);
		if((int)tutorialTypeFlag >= 102)		OfflineReward(eTutorialType.GetPartyMemberA);
		
		if((int)tutorialTypeFlag >= 200)		OfflineReward(eTutorialType.Scenario2_Clear);
		if((int)tutorialTypeFlag >= 201)		OfflineReward(eTutorialType.Scenario2_Complete);
		if((int)tutorialTypeFlag >= 202)		OfflineReward(eTutorialType.ChapterReward);
		if((int)tutorialTypeFlag >= 203)		OfflineReward(eTutorialType.HeroSummon2);
		if((int)tutorialTypeFlag >= 204)		OfflineReward(eTutorialType.GetPartyMemberB);

		// LoadLate and the global refreshes come after all rewards so the derived data sees the
		// final party and totals.
		P3GameMgr.Instance.LoadLate();
		P3GlobalDatas.UpdateAllUserInfo();		// PanelQuickMenuMgr가 활성화되지 않아서 별도로 처리
		P3GlobalDatas.UpdateAllParty();			// PanelMainRoomMgr가 활성화되지 않아서 별도로 처리

		// The main room panel may not exist yet; if it does, its party display is refreshed too.
		if(P3GlobalDatas.scriptPanelMainRoomMgr != null)
		{
			P3GlobalDatas.scriptPanelMainRoomMgr.UpdatePartyInfoAll();			
		}
	}
	
	/// <summary>
	/// True turns the collider on, which blocks input by catching taps on the panel; false lets
	/// them pass through.
	/// </summary>
	public void BlockInput(bool bBlock)
	{
		if(collider != null)
		{
			collider.enabled = bBlock;
		}
	}
	
	/// <summary>
	/// Stores the caller's target before dispatching, so the step method can forward taps to it
	/// later. Types with no case here still mark the tutorial running and show the running
	/// indicator.
	/// </summary>
	private void ShowTutorial(eTutorialType tutorialType, GameObject targetObject = null, string targetFunc = null)
	{
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		
		currTutorialType = tutorialType;
		Debug.Log(string.Format("ShowTutorial : {0}", currTutorialType));
		isRunning = true;
	
		ShowTutorialRunning();
		ShowTutorialSkipButton();
		HideSelectBox();
		
		switch(currTutorialType)
		{
		case eTutorialType.InputUserNickName:		Tutorial_InputUserNickName();	break;
		case eTutorialType.Scenario1_Clear:			Tutorial_Scenario1_Clear();		break;
		case eTutorialType.HeroSummon:				Tutorial_HeroSummon();			break;
		case eTutorialType.GetPartyMemberA:			Tutorial_GetPartyMemberA();		break;
		case eTutorialType.Scenario2_Clear:			Tutorial_Scenario2_Clear();		break;
		case eTutorialType.Scenario2_Complete:		Tutorial_Scenario2_Complete();	break;
		case eTutorialType.ChapterReward:			Tutorial_ChapterReward();		break;
		case eTutorialType.HeroSummon2:				Tutorial_HeroSummon2();			break;
		case eTutorialType.GetPartyMemberB:			Tutorial_GetPartyMemberB();		break;
		case eTutorialType.Scenario3_Clear:			Tutorial_Scenario3_Clear();		break;
		case eTutorialType.Scenario3_Complete:		Tutorial_Scenario3_Complete();	break;
		case eTutorialType.HeroExp:					Tutorial_HeroExp();				break;
			
		case eTutorialType.RecvQuestReward:			Tutorial_RecvQuestReward();		break;
		case eTutorialType.RecvAchievementReward:	Tutorial_RecvAchievementReward();break;
		case eTutorialType.Reward1:					Tutorial_Reward1();				break;
		case eTutorialType.RecvLetter:				Tutorial_RecvLetter();			break;
		case eTutorialType.RecvChapterClear:		Tutorial_RecvChapterClear();	break;
			
		case eTutorialType.ChangePartyMember:		Tutorial_ChangePartyMember();	break;
		case eTutorialType.PartyFormation:			Tutorial_PartyFormation();		break;
		case eTutorialType.Reward2:					Tutorial_Reward2();				break;
		case eTutorialType.Simulation:				Tutorial_Simulation();			break;
			
		case eTutorialType.EliteTower_Open:			Tutorial_EliteTower_Open();		break;
		case eTutorialType.EliteTower1_Clear:		Tutorial_EliteTower1_Clear();	break;
		case eTutorialType.EliteTower1_Complete:	Tutorial_EliteTower1_Complete();break;		
			
		case eTutorialType.ItemEquipForEnchant:		Tutorial_ItemEquipForEnchant();	break;
		case eTutorialType.ItemEnchant1:			Tutorial_ItemEnchant1();		break;
		case eTutorialType.ItemEnchant2:			Tutorial_ItemEnchant2();		break;
		case eTutorialType.ItemReEnchant:			Tutorial_ItemReEnchant();		break;
		case eTutorialType.ItemTransfer:			Tutorial_ItemTransfer();		break;
		case eTutorialType.Reward3:					Tutorial_Reward3();				break;
			
		case eTutorialType.HeroEnchant:				Tutorial_HeroEnchant();			break;
		case eTutorialType.Reward4:					Tutorial_Reward4();				break;
			
		case eTutorialType.SkillEnchant:			Tutorial_SkillEnchant();		break;
		case eTutorialType.Reward5:					Tutorial_Reward5();				break;
			
		case eTutorialType.UserSkill:				Tutorial_UserSkill();			break;
		case eTutorialType.Reward6:					Tutorial_Reward6();				break;
			
		case eTutorialType.HeroEvolution1:			Tutorial_HeroEvolution1();		break;
		case eTutorialType.HeroEvolution2:			Tutorial_HeroEvolution2();		break;
			
		case eTutorialType.PVP:						Tutorial_PVP();					break;
		case eTutorialType.PVPComplete:				Tutorial_PVPComplete();			break;
		case eTutorialType.Reward7:					Tutorial_Reward7();				break;
			
		case eTutorialType.SkillLearn:				Tutorial_SkillLearn();			break;
		case eTutorialType.Reward8:					Tutorial_Reward8();				break;
			
		case eTutorialType.HeroAwaken:				Tutorial_HeroAwaken();			break;
		case eTutorialType.Reward9:					Tutorial_Reward9();				break;
			
		case eTutorialType.WeekTower_Open:			Tutorial_WeekTower_Open();		break;
		case eTutorialType.WeekTower1_Clear:		Tutorial_WeekTower1_Clear();	break;
		case eTutorialType.WeekTower1_Complete:		Tutorial_WeekTower1_Complete();	break;
			
		case eTutorialType.HeroExp2:				Tutorial_HeroExp2();			break;
		case eTutorialType.Reward10:				Tutorial_Reward10();			break;
			
		case eTutorialType.ElementTower_Open:		Tutorial_ElementTower_Open();	break;
		
		case eTutorialType.Reward11:				Tutorial_Reward11();			break;
		
		case eTutorialType.WaveDungeon_Open:		Tutorial_WaveDungeon_Open();	break;
		
		case eTutorialType.GiantBoss_Open:			Tutorial_GiantBoss_Open();		break;
		
		case eTutorialType.WantedMon_Open:		    Tutorial_WantedMon_Open();		break;
		case eTutorialType.WantedMon_Complete:		Tutorial_WantedMon_Complete();	break;
		
		default:
			break;
		}
	}
	
	private void ShowItemChange(float fLocalX, P3Item prevItem, P3Item nextItem)
	{
		if(goItemChangeRoot.activeSelf == false)		goItemChangeRoot.SetActive(true);
		
		// The incoming value is assigned as a world-space x; the loop below then wraps the
		// resulting local x down by 1024 until it is at most 512, e.g. a local x of 1300 becomes
		// 276.
		goItemChangeRoot.transform.position = new Vector3(fLocalX, goItemChangeRoot.transform.position.y, goItemChangeRoot.transform.position.z);
		while(goItemChangeRoot.transform.localPosition.x > 512.0f)
		{
			goItemChangeRoot.transform.localPosition = new Vector3(goItemChangeRoot.transform.localPosition.x - 1024.0f, goItemChangeRoot.transform.localPosition.y, goItemChangeRoot.transform.localPosition.z);
		}
		
		// Icons are created on first use and reused afterwards.
		if(itemIconMgr1 == null)		itemIconMgr1 = Util.AddPrefabsObject("UI/prefItemIcon", goItem1Root.transform).GetComponent<UIItemIconMgr>();
		if(itemIconMgr2 == null)		itemIconMgr2 = Util.AddPrefabsObject("UI/prefItemIcon", goItem2Root.transform).GetComponent<UIItemIconMgr>();
		
		// With no previous item only the new icon is shown, centred at x 0; with both items the
		// new icon moves to x 70 beside the arrow.
		if(prevItem == null)
		{
			if(goItem1Root.activeSelf)		goItem1Root.SetActive(false);
			if(goItem2Root.activeSelf == false)		goItem2Root.SetActive(true);
			if(goItemChangeArrow.activeSelf)		goItemChangeArrow.SetActive(false);
			if(goItemSelectBox1.activeSelf == false)		goItemSelectBox1.SetActive(true);
			if(goItemSelectBox2.activeSelf)		goItemSelectBox2.SetActive(false);
			
			itemIconMgr2.Init(eEquipSlotType._None, nextItem, null);
			goItem2Root.transform.localPosition = new Vector3(0.0f, goItem2Root.transform.localPosition.y, goItem2Root.transform.localPosition.z);
		}
		else
		{
			if(goItem1Root.activeSelf == false)		goItem1Root.SetActive(true);
			if(goItem2Root.activeSelf == false)		goItem2Root.SetActive(true);

			if(goItemChangeArrow.activeSelf == false)		goItemChangeArrow.SetActive(true);
			if(goItemSelectBox1.activeSelf)		goItemSelectBox1.SetActive(false);
			if(goItemSelectBox2.activeSelf == false)		goItemSelectBox2.SetActive(true);
			
			itemIconMgr1.Init(eEquipSlotType._None, prevItem, null);
			itemIconMgr2.Init(eEquipSlotType._None, nextItem, null);
			goItem2Root.transform.localPosition = new Vector3(70.0f, goItem2Root.transform.localPosition.y, goItem2Root.transform.localPosition.z);
		}
	}
	
	private void HideItemChange()
	{
		if(goItemChangeRoot.activeSelf)		goItemChangeRoot.SetActive(false);
	}

	// 퍼즐 튜토리얼 전용 함수들
	// --------------------------------------------
  public void ShowSelectBoxForPuzzle(int iBoxIndex, int iLocalPosX, int iLocalPosY, int iWidth, int iHeight, GameObject targetObject, string targetFunc, bool bFullScreenTouch = false)
  {
    _ShowSelectBox(false, iBoxIndex, iLocalPosX, iLocalPosY, iWidth, iHeight, targetObject, targetFunc, bFullScreenTouch);
  }
  
  public void BattleModeForPuzzle(bool bValue)
  {
    // Battle mode lifts the whole panel to a local y of 300; false puts it back at 0.
    if (bValue)
      transform.localPosition = new Vector3(transform.localPosition.x, 300, transform.localPosition.z);
    else transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
  }

  public void HideSelectBoxForPuzzle()
  {
    HideSelectBox();
  }
    // --------------------------------------------

  // 튜토리얼을 수행하는 panelUI_MAIN_Renew.cs 에서 사용하는 함수
  // --------------------------------------------
	private void ShowSelectBox(int iBoxIndex, int iLocalPosX, int iLocalPosY, int iWidth, int iHeight, GameObject targetObject, string targetFunc, bool bFullScreenTouch = false)
	{
		_ShowSelectBox(false, iBoxIndex, iLocalPosX, iLocalPosY, iWidth, iHeight, targetObject, targetFunc, bFullScreenTouch);
	}

	private void ShowSelectBox(int iLocalPosX, int iLocalPosY, int iWidth, int iHeight, GameObject targetObject, string targetFunc, bool bFullScreenTouch = false)
	{
		_ShowSelectBox(false, 1, iLocalPosX, iLocalPosY, iWidth, iHeight, targetObject, targetFunc, bFullScreenTouch);
	}
	
	private void ShowSelectBoxOverSystemMsg(int iLocalPosX, int iLocalPosY, int iWidth, int iHeight, GameObject targetObject, string targetFunc, bool bFullScreenTouch = false)
	{
		_ShowSelectBox(true, 1, iLocalPosX, iLocalPosY, iWidth, iHeight, targetObject, targetFunc, bFullScreenTouch);
	}
	// ---------------------------------------------------
	
	private void _ShowSelectBox(bool bOverSystemMsg, int iBoxIndex, int iLocalPosX, int iLocalPosY, int iWidth, int iHeight, GameObject targetObject, string targetFunc, bool bFullScreenTouch)
	{
        PhotonChat.Instance.SetOneLineChat();

		// 튜토리얼 시스템 메세지 터치 오류 수정
		if (bOverSystemMsg == true)
		{
			_lastGoSpriteSelectBoxRoot = goSpriteSelectBox2Root;
			_lastSpriteSelectBox = spriteSelectBox2;
		}
		else
		{
			// Box index 0 is never hidden by HideSelectBox, which starts at 1; callers pass 1 or
			// higher, and the arrays hold only 5 roots while the target arrays hold 8, so an index
			// of 5 to 7 fails here.
			_lastGoSpriteSelectBoxRoot = aGoSpriteSelectBoxRoot[iBoxIndex];
			_lastSpriteSelectBox = aSpriteSelectBox[iBoxIndex];
		}
		
		if(_lastGoSpriteSelectBoxRoot.activeSelf == false)
		{
			_lastGoSpriteSelectBoxRoot.SetActive(true);
		}

		//박스 위치 설정 특별한 경우를 제외하고는 코드로 설정해줄필요 없음. 제이슨으로 설정해도 됨
		_lastGoSpriteSelectBoxRoot.transform.localPosition = new Vector3(iLocalPosX, iLocalPosY, _lastGoSpriteSelectBoxRoot.transform.localPosition.z);
		_lastSpriteSelectBox.SetDimensions(iWidth, iHeight);
		
		// The target is stored under iBoxIndex even when bOverSystemMsg picks the separate box-2
		// sprite, so that sprite's click must be routed through the same index to find its target.
		_aSelectBoxTargetObject[iBoxIndex] = targetObject;
		_aSelectBoxTargetFunc[iBoxIndex] = targetFunc;
		
		if(bFullScreenTouch)
		{
			((BoxCollider)_lastSpriteSelectBox.collider).size = new Vector3(4096.0f, 4096.0f, 1.0f);
		}
		else
		{
			((BoxCollider)_lastSpriteSelectBox.collider).size = new Vector3(iWidth, iHeight, 1.0f);
		}
		
		TweenScale scriptTweenScale = _lastSpriteSelectBox.gameObject.GetComponent<TweenScale>();
		if(scriptTweenScale != null)
		{
			float fWidth = (float)iWidth;
			float fHeight = (float)iHeight;
			scriptTweenScale.from = new Vector3(1.2f, 1.2f, 1.0f);
			// The tween ends at 1.2 times the box plus a fixed 20-pixel margin on each axis,
			// expressed as a scale factor; for a 100x50 box that is 1.4 by 1.6, so small boxes
			// pulse proportionally wider. A width or height of zero divides by zero here.
			scriptTweenScale.to = new Vector3((fWidth * 1.2f + 20.0f) / fWidth, (fHeight * 1.2f + 20.0f) / fHeight, 1.0f);
		}
	}

	private void HideSelectBox()
	{
		// Starts at 1, so the root at index 0 is never hidden here.
		for(int i=1; i<aGoSpriteSelectBoxRoot.Length; ++i)
		{
			if(aGoSpriteSelectBoxRoot[i].activeSelf)		aGoSpriteSelectBoxRoot[i].SetActive(false);
		}
		
		if(goSpriteSelectBox2Root.activeSelf)		goSpriteSelectBox2Root.SetActive(false);
	}
	
	private void OnClicked_SelectBox1()
	{
		Proc_OnClicked_SelectBox((int)eTutorialSelectBoxIndex.Box1);
	}
	
	private void OnClicked_SelectBox2()
	{
		Proc_OnClicked_SelectBox((int)eTutorialSelectBoxIndex.Box2);
	}

	
	private void OnClicked_SelectBox3()
	{
		Proc_OnClicked_SelectBox((int)eTutorialSelectBoxIndex.Box3);
	}
	
	private void OnClicked_SelectBox4()
	{
		Proc_OnClicked_SelectBox((int)eTutorialSelectBoxIndex.Box4);
	}
	
	private void OnClicked_SelectBox5()
	{
		Proc_OnClicked_SelectBox((int)eTutorialSelectBoxIndex.Box5);
	}

	private void OnClicked_SelectBox6()
	{
		Proc_OnClicked_SelectBox((int)eTutorialSelectBoxIndex.Box6);
	}
	
	private void OnClicked_SelectBox7()
	{
		Proc_OnClicked_SelectBox((int)eTutorialSelectBoxIndex.Box7);
	}

	
	private void Proc_OnClicked_SelectBox(int iBoxIndex)
	{
		// Taps are ignored while the text box is still typing its message, so a quick tap cannot
		// skip the dialogue and advance the step.
		if(scriptUITutorialTextBoxMgr.gameObject.activeSelf && scriptUITutorialTextBoxMgr.IsMessageFinish() == false)
		{
			return;
		}
		
		// Boxes are hidden before the message is sent so the receiver may open a new box without
		// it being hidden right after. RequireReceiver logs an error if the target has no method
		// of that name.
		if(_aSelectBoxTargetObject[iBoxIndex] != null && _aSelectBoxTargetFunc[iBoxIndex] != null)
		{
			HideSelectBox();
			_aSelectBoxTargetObject[iBoxIndex].SendMessage(_aSelectBoxTargetFunc[iBoxIndex], SendMessageOptions.RequireReceiver);
		}
	}

	[HideInInspector]
	public P3Character tempMaterialCharacter;
	private int _iTempPartyIndex;
	private int _iTempPartySlotIndex;
	private UIMainRoomHeroMgr _scriptTempUIMainRoomHeroMgr;
	
	// 장비 인챈트 튜토리얼 관련 임시 변수
	private P3Character _tempCharacterForItemEnchant;
	private int _iTempItemEquipForEnchantCase;
	public P3Item tempItemForTutorial;
	
	// 방어구 인챈트 튜토리얼 관련 임시 변수
	private P3Character _tempCharacterForHeroEnchant;
	
	// 유저 스킬 튜토리얼 관련 임시 변수
	private P3Character _tempCharacterForSkill;
	private P3Skill _tempSkill;
	[HideInInspector]
	public P3Character tempMaterialCharacterForSkill;
	
	// 진화 튜토리얼 관련 임시 변수
	[HideInInspector]
	public P3Character tempCharacterForHeroEvolution1;
	[HideInInspector]
	public UIHeroCard01Mgr tempHeroCard01MgrForHeroEvolution1;
	[HideInInspector]
	public UIHeroCard01Mgr tempMaterialHeroCard01MgrForHeroEvolution1;
	[HideInInspector]
	public P3Character tempCharacterForHeroEvolution2;
	[HideInInspector]
	public UIHeroCard01Mgr tempHeroCard01MgrForHeroEvolution2;
	
	// 스킬 습득 튜토리얼 관련 임시 변수
	private P3Character _tempCharacterForSkillLearn;
	[HideInInspector]
	public int iMaterialCharacterIndexForSkillLearn;
	[HideInInspector]
	public int iMaterialCharacterSkillSlotForSkillLearn;
	[HideInInspector]
	public UIHeroListObjForSkillLearnMgr scriptUIHeroListObjForSkillLearn;
	
	// 어웨이크
	private P3Character _tempCharacterForHeroAwaken;
	
	// 캐릭터 강화 튜토리얼 관련 임시 변수
	private P3Character _tempCharacterForHeroExp2;
	
	//////////////////////////////////////////////// 소환
	private P3Character _selectCharacterForHeroCompose;
	private int _iSelectPartyIndexForHeroCompose;
	private int _iSelectPartyMemberIndexForHeroCompose;
	private UIMainRoomHeroMgr _selectUIMainRoomHeroMgrForHeroCompose;
	
	private bool _bUseEtherForHeroCompose = false;
	
	//////////////////////////////////////////////// 방어구 강화 임시 변수
	
	private P3Character _selectCharacterForHeroEnchant;
	private int _iSelectPartyIndexForHeroEnchant;
	private int _iSelectPartyMemberIndexForHeroEnchant;
	private UIMainRoomHeroMgr _selectUIMainRoomHeroMgrForHeroEnchant;
	
	private P3TICharacterEnchant _tiSelectCharacterEnchantForHeroEnchant;
	
	//////////////////////////////////////////////// 장비 강화 임시 변수
	
	private P3Character _selectCharacterForItemEnchant;
	private int _iSelectPartyIndexForItemEnchant;
	private int _iSelectPartyMemberIndexForItemEnchant;
	private P3Item _selectItemForItemEnchant;
	private eEquipSlotType _selectEquipSlotTypeForItemEnchant;
	private UIMainRoomHeroMgr _selectUIMainRoomHeroMgrForItemEnchant;
	
	////////////////////////////////////////////////// 진화
	private P3Character _selectCharacterForHeroEvolution;
	private int _iSelectPartyIndexForHeroEvolution;
	private int _iSelectPartyMemberIndexForHeroEvolution;
	
	private bool _bSelectEtherHeroEvolution = false;
	private UIMainRoomHeroMgr _selectUIMainRoomHeroMgrForHeroEvolution;
	
	////////////////////////////////////////////// 각성
	private P3Character _selectCharacterForHeroAwaken;
	private int _iSelectPartyIndexForHeroAwaken;
	private int _iSelectPartyMemberIndexForHeroAwaken;
	private UIMainRoomHeroMgr _selectUIMainRoomHeroMgrForHeroAwaken;
	
	//////////////////////////////////////////////// 신규 장비 착용 임시 변수
	
	private P3Character _selectCharacterForNewItemEquip;
	private int _iSelectPartyIndexForNewItemEquip;
	private int _iSelectPartyMemberIndexForNewItemEquip;
	private P3Item _selectItemForNewItemEquip;
	private P3Item _currentItemForNewItemEquip;
	private eEquipSlotType _selectEquipSlotTypeNewItemEquip;
	private int _iSelectIncreaseStatForNewItemEquip;	// UIItemEquipStatusMgr.eStatType
	private UIMainRoomHeroMgr _selectUIMainRoomHeroMgrForNewItemEquip;
	
	public static bool bShowPartyMemberElementWarnningA = true;
	public static bool bShowPartyMemberElementWarnningB = true;
	/// <summary>
	/// Both warnings are shown again after this reset.
	/// </summary>
	public static void ResetShowPartyMemberElementWarnningInfo()
	{
		bShowPartyMemberElementWarnningA = true;
		bShowPartyMemberElementWarnningB = true;
	}
}
