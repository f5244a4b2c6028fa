/*
 * Works as a global hub for the client outside battle: feature switches, manager references that
 * other code assigns, the player's current hero, tower, boss and shop selections, and battle speed
 * control. Most Update methods pass a data change on to every manager that shows that data and
 * skip any that is null, so they can be called whether or not the panel is open. UpdateDungeonInfo
 * and UpdateSuperBossInfo set the current tower fields from a single source. Battle speed comes
 * from SystemSettingMgr.bTurboMode and is written to Time.timeScale.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class P3GlobalDatas 
{
	public static bool bUseServer = false;
	public static bool bBlockServerDisconnectMsg = false;//test
	public static bool bUseObjectMgr = true;
	public static bool bDungeonAutoOpen = true;
	public static bool bDungeonNaviOpen = true;
	public static bool bDungeonCheckMode = false;
	public static bool bSkillTestMode = false;
	public static bool bDungeonTestMode = false;
	public static bool bBlindTestMode = true;
	public static bool bNewSkillCoolTimeMode = true;
	public static bool bNewAttackSpeedMode = true;
	public static bool bSkillChanceGrade = true;
	public static bool bSkillChanceMessTurnNerf = false;
	public static bool bSkillChanceMessImmune = false; //디버프 무시
	public static bool bPuzzleMonsterReUse = true;
	public static bool bDamageBoosting = true;
	
	public static bool bBossDeBuffTurnTest = true;
	public static bool bBossHealTest = true;
	
	public static bool bReUsePlayerBattleEffect = true;
	
	public static bool bPuzzleObjectPool = false;

	public static bool bShowPartyMemberOnlyInRoom = true;
	
	public static BattleSceneDefine.cSceneType BattleSceneType = BattleSceneDefine.cSceneType.eNone; 		//배틀씬 타입.
	
	public static P3Defines.Network.eServerType serverType = P3Defines.Network.eServerType._None;
	
	public static LoginSceneMgr 							scriptLoginSceneMgr;
	public static MainSceneMgr								scriptMainSceneMgr;
	public static PanelRoomMgr								scriptPanelRoomMgr;
	public static PanelMainRoomMgr							scriptPanelMainRoomMgr;		
	public static PanelMainHeroMgr    						scriptPanelMainHeroMgr;
	public static PanelHeroSummonMgr						scriptPanelHeroSummonMgr;
	 
	public static PanelItemEquipMgr    						scriptPanelItemEquipMgr;
	public static PanelSkillMgr 		    				scriptPanelSkillMgr;
	public static PanelMenuMgr								scriptPanelMenuMgr;
	public static PanelQuestMgr								scriptPanelQuestMgr;
	public static PanelFriendMgr      						scriptPanelFriendMgr;
	public static PanelFriendRoomMgr						scriptPanelFriendRoomMgr;
	public static PanelPVPMgr  								scriptPanelPVPMgr;	
	public static PanelShopMgr								scriptPanelShopMgr;
	public static PanelEventShopMgr							scriptPanelEventShopMgr;
	public static PanelTower2Mgr							scriptPanelTowerMgr;
	public static PanelEventTowerMgr						scriptPanelEventTowerMgr;
	public static PanelBattleReadyMgr						scriptPanelBattleReadyMgr;	
	
	//Top
	public static UIUserInfoMgr   							scriptUIUserInfoMgr;
	public static UIMainTopInfoMgr							scriptUIMainTopInfoMgr;
	public static UIMainRoomTopInfoMgr						scriptUIMainRoomTopInfoMgr;
	public static PanelUIBattleTopMgr   					scriptUIBattleTop;
	public static UIPartyMgr								scriptUIPartyMgr;
	public static UIBattleRewardMgr							scriptUIbattleRewardMgr;
	
	public static PanelPVPResultMgr							scriptPanelPVPResultMgr;
	public static PanelWantedMonMgr							scriptPanelWantedMonMgr;
	public static PanelLetterBoxMgr							scriptPanelLetterBoxMgr;

	//Castle
	public static PanelCastleResultMgr						scriptPanelCastleResultMgr;
	public static PanelCastleReadyMgr						scriptPanelCastleReadyMgr;
	
	public static SystemMessagePanelMgr						scriptSystemMessagePanelMgr;
	
	//Shop
	public static UIShopMessageMgr							scriptUIShopMessageMgr;
	
	//Sales Package
	public static PanelEventPresentMgr						scriptPanelEventPresentMgr;
	public static PanelSummonListMgr						scriptPanelSummonListMgr;
	public static UIShopStarterPackageMgr					scriptUIShopStarterPackageMgr;
	
	//!<system option
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt  FreeCash = 0;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	 ChargedCash = 0;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool MonsterSkillAuto = true;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool UseManaSystem = false;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool UseMoveDebufSystem = true;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool TreasureViewOn = false;	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool UseSkillCombo = false;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool UseFormation2 = false;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool BattleCameraAction = false;	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool Use8Path = true;	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsGreenLight = false;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsSystemMessage = false;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsSendBattlePacket = false;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsNoDeadForTest = false;	
	
	/// <summary>
	/// Both fields are recomputed from SystemSettingMgr.bTurboMode each time GetBattleTurboMode or
	/// GetGameSpeedForBattle runs, so a value written here directly lasts only until the next such
	/// call.
	/// </summary>
	private static eBattleTurboMode				_eBattleTurboMode = eBattleTurboMode.x1;
	private static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _fBattleGameSpeed = 1.5f;
	
	public static bool bUsingBattleSimulation = false;
	public static eBattleSimulationMode currBattleSimulationMode = eBattleSimulationMode.Normal;
	
	public static bool IsIngoreEffectTrigger = false;
	public static bool IsIngoreFunctionTrigger = false;
	
	public static int iScenarioPrologueFromServer = 0;
	public static int iScenarioEpilogueFromServer = 0;
	public static int iMaxNormalChapterIndex = 0;
	
	//사용자의 선택패널쪽
	public  static P3Character  currSelectedCharacter = null;
	public  static P3Friend		currSelectedFriend    = null;
	public  static bool   		isFriendMode          = false;
	
	public static KakaoFriends.Friend currKakaoFriend = null;		//친구 탭에서 카카오 친구를 등록할때 선택한 카카오 친구.
	
	public static PanelQuestMgr.eTabType nextQuestTabType = PanelQuestMgr.eTabType._None;
	
	public static bool bPuzzleTest = false;
	
	//지난 7/10일 2015년 런칭 당시, 출석체크 팝업을 로그인 직후 띄우기 위해서 G_PROTO_SC_CLIENT_HELLO_ACK 수신 이후 출석체크 정보를 먼저 처리하고 로그인 처리하도록 되어 있었으나. 
	//이벤트 : 출석하기가 추가되면서 출체체크 팝업과 출석 이벤트 정보가 서로 겹치게 되었다.  
	//현재는 로그인, 이벤트 출석, 출석 체크 순으로 팝업이 출력된다.
	public static bool bIsCheckAttendance = false;		
	public static bool bIsEventAttendance = false;
	public static bool bIsEventFirst      = false;
	public static int  attendanceDay      = 0;

	// 호출 스크롤(CALLING_SCROLL_01~04)의 대표 카드(영웅 index), -1: 없음
	public static int heroCallingId1 = -1;
	public static int heroCallingId2 = -1;
	public static int heroCallingId3 = -1;
	public static int heroCallingId4 = -1;
	public static bool bShowFullSP		  = false;
	public static bool bShowFullCPP		  = false;
	
	//소팅 순서 (false 오름차순, true내림차순)
	public static bool bGrowthSort = false;
	public static bool bDescSort = true;
	/// <summary>
	/// Holds one sort type per hero-list page, indexed by the eSortPage values below. Any page
	/// number used here must stay below 10.
	/// </summary>
	public static int[]	aCurrSortType = new int[10];

	// aCurrSortType 의 영웅 목록 페이지 (번호는 eSortObjType 과 같음)
	public enum eSortPage
	{
		Party = eSortObjType.Hero,
		HeroCollection = eSortObjType.HeroCollection,
		Party_Assist = eSortObjType.Assist,
		HeroEvolution = eSortObjType.HeroEvolution,
	}
	
	//영웅 관리
	public static int currSelectedPartyMemberSlotIndex = 1;
	
	//영웅/가방 탭 종류
	public static PanelMainHeroAndBagMgr.eTabType currHeroAndBagTabType = PanelMainHeroAndBagMgr.eTabType.Hero;
	
	//영웅 탭 종류
	public static PanelMainHeroMgr.eTabType nextHeroTabType = PanelMainHeroMgr.eTabType._None;
	
	public static eHeroSelectType currHeroSelectType = eHeroSelectType._None;
	
	//Tower
	public static int currTowerDungeonTableIndex = 1;				//현재 타워 진행 중인 층 index.
	public static eTowerType currTowerType = eTowerType.Normal;		//현재 타워 종류.
	public static int currTowerAreaType = 1;						//현재 타워 진행 중인 년차.
	public static int currTowerWeekType = 1;						//현재 요일 에픽 진행 중인 요일.
	public static int _currTowerFloor = 1;							//현재 타워 진행 중인 층.
	public static eElement currTowerFloorElementType = eElement.Fire;//현재 속성 타워 진행 중인 층 속성.
	public static P3TIDungeon currTIDungeon = null;
	
	//가방(장비).
	public static eEquipSlotType		currEquipSlotType = eEquipSlotType._None;					//클릭한 장비 슬롯의 종류.
	public static P3Character 		currEquipSlotOpenMaterialCharacter = null;					//"영웅 미리보기" 패널에서 장비 슬롯을 누를 때, 어떤 영웅을 봤는지 기억한다.
	public static int					currSearchMaterialFloorIndex = 0;							//재료를 구하는 층 index.
	public static int					currSearchMaterialItemIndex = 0;							//재료 아이템 index.s
	public static int					currSearchQuestFloorIndex = 0;
	public static int					currSearchHeroEnchantStoneFloorIndex = 0;					//영웅 속성 마력석을 구하는 층 index.
	public static int					currSearchHeroEnchantStoneGrade = 0;						//영웅 속성 마력석 등급.
	
	//스킬.
	public static int					currSkillSlotIndex = 0;										//누른 스킬 슬롯의 인덱스.
	
	//타워.
	public static bool					bStartPanelDungeon = false;
	public static bool					bOpenNextFloor = false;										//다음 층 개방 여부.
	public static bool					bCheckBattleWinForScenarioEpilogue = false;					//배틀 승리시 에필로그 체크.
	
	public static int					iOpenNextArea = 0;	
	
	public static int 					iBackupNormalPartyIndex = 0;									
	
	public static eShopProductType currShopProductType = eShopProductType._None;
	
	//보스 관련 정보.
	public static int   iSuperBossIndex = 0;				//보스의 table index.	
	public static P3SuperBoss currSuperBoss = null;			//보스 정보.
	public static bool	bUseJewelForSuperBossGo = false; 	//보스 입장을 위해 쥬얼을 사용했으면, true; 그렇지 않으면 false.
	public static P3AssistHero currAssist = null;			// 보조영웅 정보

	#region 서버에서 결정되는 난수를 사용하기 위한 ServerRandomMgr.
	public static ServerRandomMgr	cServerRandomMgr = null;
	#endregion
	
	
	/// <summary>
	/// Resets only the battle simulation mode and the current hero, friend, assist, boss and
	/// dungeon selections. Manager references, tower indices and sort settings are left as they
	/// are.
	/// </summary>
	public static void Clear()
	{
		bUsingBattleSimulation = false;
		
		currBattleSimulationMode = eBattleSimulationMode.Normal;
		
		bShowFullSP = false;
		bShowFullCPP = false;
		currSelectedCharacter = null;
		currAssist = null;
		currSuperBoss = null;
		isFriendMode = false;
		currSelectedFriend = null;
		currTIDungeon = null;
		
		
	}	
	
	//Main(영웅-전투 준비 패널).
	//친구 정보.	
		
	//이벤트 관련.	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredLong _currNoticeEvent = 0; //최신 이벤트 id
	public static dralelor.eEventType _EventType = dralelor.eEventType._NONE; //현재 처리중인 이벤트 타입 .
	
	public static bool _bTodayShowedNotice = false;
	/**
	 * 부분 업데이트.
	 */	
	public static void		UpdateAttendanceInfo()
	{		
		// Each refresh method runs only when its manager is registered. When that panel is not
		// open, the call does nothing.
		if(scriptUIMainRoomTopInfoMgr != null)
		{
			scriptUIMainRoomTopInfoMgr.UpdateAttendanceInfo();
		}
	}
	public static void		UpdateQuestInfo()
	{
	}
	public static void UpdateAllUserInfo()
	{
		if(scriptUIMainTopInfoMgr != null)
		{
			scriptUIMainTopInfoMgr.UpdateAllInfo();
		}
	}
	public static void UpdateBP()
	{
		// A BP change is shown in the battle top bar, the PvP badge on the menu, the main room,
		// the PvP and PvP result panels and the shop goods, so each registered one is refreshed.
		if(scriptUIBattleTop!=null)
		{
			scriptUIBattleTop.Init();
		}
		
		if(scriptPanelMenuMgr != null)
		{
			scriptPanelMenuMgr.UpdateNewCount(eMainMode.PVP);
		}
		
		if(scriptPanelMainRoomMgr != null)
		{
			scriptPanelMainRoomMgr.UpdateBPInfo();
		}
		
		if(scriptPanelPVPMgr!=null)
		{
			scriptPanelPVPMgr.UpdatePVPBP();
		}
		
		if(scriptPanelPVPResultMgr != null)
		{
			scriptPanelPVPResultMgr.UpdatePVPBP();
		}
		
		if(scriptPanelShopMgr != null)
		{
			scriptPanelShopMgr.UpdateGoods();
		}
	}
	public static void UpdateDP()
	{		
		if(scriptUIMainTopInfoMgr != null)
		{
			scriptUIMainTopInfoMgr.UpdateDPInfo();
		}
		
		if(scriptUIBattleTop!=null)
		{
			scriptUIBattleTop.Init();
		}
	}
	public static void UpdateSP()
	{		
		if(scriptPanelSkillMgr != null)
		{
			scriptPanelSkillMgr.UpdateSP();
		}
		
		if(scriptPanelShopMgr != null)
		{
			scriptPanelShopMgr.UpdateGoods();
		}		
	}
	public static void UpdateCPP()
	{
		if(scriptPanelCastleReadyMgr != null)
		{
			scriptPanelCastleReadyMgr.UpdateCPP();
		}
	}
	public static void UpdateCP()
	{
		// CASTLE2 에서는 상시 소모제 없으므로 UpdateCP()는 삭제
	}
	public static void UpdateJewel()
	{
		if(scriptUIMainTopInfoMgr != null)
		{
			scriptUIMainTopInfoMgr.UpdateJewelInfo();
		}
	}
	public static void UpdateGold()
	{
		if(scriptUIMainTopInfoMgr != null)
		{
			scriptUIMainTopInfoMgr.UpdateGoldInfo();
		}
	}
	
	public static void UpdatePP()
	{
		if(scriptPanelShopMgr != null)
		{
			scriptPanelShopMgr.UpdateGoods();
		}
	}
	
	public static void UpdateCashServiceInfo()
	{
		if(scriptUIMainRoomTopInfoMgr != null)
		{
			scriptUIMainRoomTopInfoMgr.UpdateGoldBoostInfo();
			scriptUIMainRoomTopInfoMgr.UpdateExpBoostInfo();
			scriptUIMainRoomTopInfoMgr.UpdateFixedChargeInfo();
		}
	}
	
	public static void UpdateShopFirstPurchaseEvent()
	{
		if(scriptPanelShopMgr != null)
		{
			scriptPanelShopMgr.UpdateShopFirstPurchaseEventInfo();
		}
		
		if( scriptUIShopStarterPackageMgr != null ) {
			scriptUIShopStarterPackageMgr.UpdateShopFirstPurchaseEventInfo();
		}
		
		if(scriptUIShopMessageMgr != null)
		{
			scriptUIShopMessageMgr.UpdateShopFirstPurchaseEventInfo();
		}		
	}
	
	public static void UpdateSimulationKey()
	{
		if(scriptPanelTowerMgr != null)				//전투 시뮬레이션 탭 key count 갱신.
		{
			scriptPanelTowerMgr.UpdateBattleSimulationInfo();
		}
		
		if(scriptPanelShopMgr != null)
		{
			scriptPanelShopMgr.UpdateGoods();
		}
	}
	
	public static void UpdateLetter()
	{
		if(scriptUIMainRoomTopInfoMgr != null)
		{
			scriptUIMainRoomTopInfoMgr.UpdateLettetInfo();
		}		
	}
	
	public static void UpdateUserRepresentHero()
	{
		if(scriptUIMainRoomTopInfoMgr != null)
		{
			scriptUIMainRoomTopInfoMgr.UpdateUserRepresentHero();		
		}		
	}
	
	public static void UpdateUserLevelAndExp()
	{
		if(scriptUIMainRoomTopInfoMgr != null)
		{
			scriptUIMainRoomTopInfoMgr.UpdateUserLevelAndExpInfo();
		}
	}
	
	public static void UpdateParty()
	{
		// Refreshes only the party selected in partyListMgr.iCurrentPartyIndex, then the selected
		// hero's icon and the slot highlights.
		if(scriptUIPartyMgr != null)
		{
			//UI상단의 파티 정보 갱신.
			scriptUIPartyMgr.UpdatePartyInfo(P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex);
			scriptUIPartyMgr.UpdateHeroIcon(currSelectedCharacter);
			scriptUIPartyMgr.UpdatePartySlotSelectEffects();
		}
	}
	
	public static void UpdateAllParty()
	{
		if(scriptUIPartyMgr != null)
		{
			// Same as UpdateParty, except that every party is rebuilt instead of only the current
			// one.
			scriptUIPartyMgr.UpdatePartyInfoAll();
			scriptUIPartyMgr.UpdateHeroIcon(currSelectedCharacter);
			scriptUIPartyMgr.UpdatePartySlotSelectEffects();
		}
	}
	
	//로컬에서 패널 이전/닫기.
	public static bool PanelCloseAfterAction()
	{		
		// If the main scene is first on its panel stack, the message closes the panel; otherwise
		// it steps back one panel. Returns false only when no main scene manager is registered.
		if(scriptMainSceneMgr != null)
		{
			if(scriptMainSceneMgr.IsFirstPanel() == true)
			{
				// DontRequireReceiver means no error is raised when nothing handles the message.
				scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// Reads and writes the same value as the public _currTowerFloor field, so writes through
	/// either are seen by both.
	/// </summary>
	public static int						currTowerFloor 									{ 
		set
		{
			_currTowerFloor = value; 
		}
		get
		{
			return _currTowerFloor;
		}
	}		//현재 타워 진행 중인 층.
	
	//아래에서 층 선택, 메시지 박스에서 층을 선택했을 떄 현재 층 정보를 갱신하기 위해 함수로 바꿈.
	public static void UpdateDungeonInfo(int iDungeonTableIndex)
	{
		// Looks the entry up in the dungeon table and passes it to the overload below. An index
		// that finds no entry leaves all tower fields unchanged.
		P3TIDungeon tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, iDungeonTableIndex);
		UpdateDungeonInfo(tiDungeon);
	}
	
	public static void UpdateDungeonInfo(P3TIDungeon tiDungeon)
	{		
		// A null entry is ignored, so the current tower fields keep their earlier values.
		if(tiDungeon == null)
		{
			return ;
		}
		
		currTowerDungeonTableIndex = tiDungeon.index;
		// The table's integer fields are cast straight to the enums, so table values must match
		// eTowerType and eElement.
		currTowerType = (eTowerType)tiDungeon.tower_type;
		currTowerAreaType = tiDungeon.area_type;
		currTowerWeekType = tiDungeon.week;
		currTowerFloor = tiDungeon.floor;
		currTowerFloorElementType = (eElement)tiDungeon.element_type;
		currTIDungeon = tiDungeon;
	}
	
	public static void UpdateEventDungeonInfo(P3TIDungeon tiDungeon)
	{
		// Unlike UpdateDungeonInfo, this does not check for null and leaves currTowerType and
		// currTowerFloor as they were, keeping the tower mode that was active before.
		currTowerDungeonTableIndex = tiDungeon.index;
		currTowerAreaType = tiDungeon.area_type;
		currTowerWeekType = tiDungeon.week;
		currTowerFloorElementType = (eElement)tiDungeon.element_type;
		currTIDungeon = tiDungeon;
	}
	
	/// <summary>
	/// Resets all five material, quest and enchant-stone search targets to 0.
	/// </summary>
	public static void ClearSearchFloorInfo()
	{		
		currSearchMaterialItemIndex = 0;	//재료 아이템 index.
		currSearchMaterialFloorIndex = 0;	//재료를 구하는 층 index.
		currSearchQuestFloorIndex = 0;
		currSearchHeroEnchantStoneFloorIndex =0;
		currSearchHeroEnchantStoneGrade =0;
	}
	
	//보스 선택패널 정보 갱신.
	public static void UpdateSuperBossInfo(P3SuperBoss superBoss, P3AssistHero assist = null)
	{
		// Switches the current tower type to SuperBoss so later tower-type checks see a boss run.
		// The assist parameter defaults to null, which clears any earlier assist.
		currTowerType = eTowerType.SuperBoss;
		currSuperBoss = superBoss;
		currAssist = assist;
	}
	
	#region 서버에서 결정하는 난수 사용.
	public static void InitServerCriticalMgr()
	{
		// The first call caches the singleton. Later calls keep the same instance and reset its
		// data.
		if(cServerRandomMgr == null)
		{
			cServerRandomMgr = ServerRandomMgr.Instance;
		}
		else
		{
			cServerRandomMgr.ResetData();
		}
	}
	#endregion
	
	//배틀 시뮬레이션.
	public static float GetGameSpeedForBattle()
	{
		// Turbo on gives 2.5 and off gives 1.5, so turbo battles run about 1.67 times faster.
		if(SystemSettingMgr.bTurboMode == true)
		{
			_fBattleGameSpeed = 2.5f;
		}
		else
		{
			_fBattleGameSpeed = 1.5f;
		}
		
		return _fBattleGameSpeed;
	}
	
	public static void		SetGameSpeedForBattle()
	{
		// Time.timeScale scales Unity's scaled time, so every time-driven battle update speeds up
		// or slows down with it.
		Time.timeScale = GetGameSpeedForBattle();
	}
	
	public static void		SetGameSpeedForMain()
	{
		Time.timeScale = 1.0f;
	}
	
	public static void		SetGameSpeedStop()
	{
		// A timeScale of 0 halts anything driven by scaled time until another Set method restores
		// it.
		Time.timeScale = 0.0f;
	}
	
	public static void		SetGameSpeedForPvP()
	{
		// GetBattleTurboMode overwrites this field from SystemSettingMgr.bTurboMode, so the x2 set
		// here holds only until that method is called.
		_eBattleTurboMode = eBattleTurboMode.x2;
	}
	
	public static void		SetNextBattleTurboMode()
	//100909 add : battle mode setting
	{
		// Flips the stored turbo setting; the new speed applies on the next call to
		// SetGameSpeedForBattle.
		SystemSettingMgr.bTurboMode = SystemSettingMgr.bTurboMode == false ? true : false;
	}
	
	public static eBattleTurboMode GetBattleTurboMode()
	//100909 add : battle mode setting
	{
		// Turbo on maps to x2 and off maps to x1, the same switch that picks 2.5 or 1.5 in
		// GetGameSpeedForBattle.
		if(SystemSettingMgr.bTurboMode == true)
		{
			_eBattleTurboMode = eBattleTurboMode.x2;
		}
		else
		{
			_eBattleTurboMode = eBattleTurboMode.x1;
		}
		
		return _eBattleTurboMode;
	}
	
	public static void UpdateRewardCount()
	{	
		if(scriptUIMainRoomTopInfoMgr != null)
		{
			scriptUIMainRoomTopInfoMgr.UpdateQuestInfo();
			scriptUIMainRoomTopInfoMgr.UpdateDailyQuestInfo();
			scriptUIMainRoomTopInfoMgr.UpdateWeeklyQuestInfo();
		}
	}
	
	public static void UpdateNewCharacterCount()
	{
		if(scriptPanelMenuMgr != null)
		{
			scriptPanelMenuMgr.UpdateNewCount(eMainMode.HeroAndBag);
		}
	}
	
	public static void UpdateSuperBossCount()
	{
		if(scriptPanelMenuMgr!=null)
		{
			scriptPanelMenuMgr.UpdateNewCount(eMainMode.SuperBoss);
		}
	}
	
	public static void UpdateSummonableCount()
	{
		if(scriptPanelMenuMgr!=null)
		{
			scriptPanelMenuMgr.UpdateNewCount(eMainMode.HeroSummon);
		}
	}
	
	public  static void UpdateFriendEventCount()
	{
		if(scriptUIMainRoomTopInfoMgr != null)
		{
			scriptUIMainRoomTopInfoMgr.UpdateFriendInfo();
		}		
		if(scriptPanelFriendMgr != null)
		{
			scriptPanelFriendMgr.UpdateFriendEventCount();
		}
	}
	
	public static void UpdateFriendDPSendCount()
	{
		if(scriptPanelFriendMgr != null)
		{
			// Reaches the nested friend-list manager without checking it, so that tab manager must
			// exist whenever the friend panel is registered.
			scriptPanelFriendMgr.scriptPanelFriendTabFriendListMgr.UpdateCountInfo();
		}
	}
	
	public static void UpdateQuestList()
	{
		if(scriptPanelQuestMgr != null)
		{
			// Sends the daily-reset message to the quest panel. DontRequireReceiver lets it pass
			// quietly when nothing handles it.
			scriptPanelQuestMgr.SendMessage("RecvMsg_DailyReset",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Counts newly opened floors per tower type, indexed by tower_type, so every tower type value
	/// has to stay below 16.
	/// </summary>
	public static int[]						aNewOpenFloorEventCount = new int[16];
	
	public static void UpdateNewOpenFloorEventCount()
	{
		// Every slot is zeroed first, so each call rebuilds the counts instead of adding to the
		// previous ones.
		for(int i=0; i<aNewOpenFloorEventCount.Length;++i)
		{
			aNewOpenFloorEventCount[i] = 0;
		}
		
		int iMaxDungeonCount = P3TableMgr.Instance.GetCount(eTableType.Dungeon);
		// Dungeon table indices are read from 1 through the table count, both ends included.
		for(int i=1; i<=iMaxDungeonCount; ++i)
		{
			P3TIDungeon tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, i);
			switch(tiDungeon.tower_type)
			{
			case (int)eTowerType.Elite:
			case (int)eTowerType.Week:
			case (int)eTowerType.Element:
				// Counts a floor when its parent floor is past the last one shown as open for its
				// tower type but not past aClearedMaxFloor[1]. With an open view of 5 and a
				// cleared max of 8, parents 6, 7 and 8 are counted, giving 3.
				if(	tiDungeon.parents_index > P3GameMgr.Instance.aTowerFloorOpenView[tiDungeon.tower_type]
				  &&tiDungeon.parents_index <= P3GameMgr.Instance.aClearedMaxFloor[1])		//개방되지 않은 층.
				{
					aNewOpenFloorEventCount[tiDungeon.tower_type]++;
				}
				break;
			}	
		}
	}
	
	/// <summary>
	/// Set after GetEtherHeroIndex builds its lookup table, so the character table is scanned only
	/// on the first call.
	/// </summary>
	static bool _bInitEtherIndex = false; 
	public static bool IsEventDungeon()		// 현재 이벤트 던전인지 체크
	{
		// Tells an event dungeon from other dungeons by the current _EventType. Any type other
		// than these four counts as not an event dungeon.
		if( _EventType == dralelor.eEventType.AC_DUNGEON   
		   || _EventType == dralelor.eEventType.AARKUN_DUNGEON
		   || _EventType == dralelor.eEventType.XMAS_DUNGEON
		   || _EventType == dralelor.eEventType.STED_DUNGEON
		   )
		{
			return true;
		}
		return false;
	}
	public static bool IsEventBattleDungeon() 
	{
		// Unlike IsEventDungeon, this checks the battle scene type, so it can be true while
		// _EventType is _NONE.
		if( BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
		   || BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
		   || BattleSceneType  == BattleSceneDefine.cSceneType.EventNpcBuy
		   || BattleSceneType  == BattleSceneDefine.cSceneType.EventNpcPresent
		 )
		{
			return true;
		}
		return false;	   
	}	
	static int[][] _aaEtherHeroIndex = null;
	public static int GetEtherHeroIndex(eElement elementType, int iGrade)
	{
		if(_bInitEtherIndex == false)
		{
			// Row 0 is never allocated, so elementType must be 1 through 6, and grade must be 0
			// through 6 to fit the seven columns.
			_aaEtherHeroIndex = new int[7][];
			for(int i=1; i<=6; ++i)
			{
				_aaEtherHeroIndex[i] = new int[7];
			}
			
			int iMaxCount = P3TableMgr.Instance.GetCount(eTableType.Character);			
			for(int i=1; i<=iMaxCount; ++i)
			{
				P3TICharacter tiHero = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);	
				// Only characters whose hero_type equals 3 are stored. When two share an element
				// and grade, the one later in the table replaces the earlier one.
				if(tiHero.hero_type == 3)
				{
					_aaEtherHeroIndex[tiHero.element_type][tiHero.grade] = tiHero.index;
				}
			}
			
			_bInitEtherIndex = true;
		}
		
		// An element and grade pair with no matching character returns 0, the default int value.
		return _aaEtherHeroIndex[(int)elementType][iGrade];
	}
	
	public static PanelPVPLeagueRewardMgr.eRewardListType currRewardListType = PanelPVPLeagueRewardMgr.eRewardListType.PVP;
	public static eElement currChangeEtherElementTargetType = eElement._None;
	public static int currHeroChoiceJobIndex = 0;
}
