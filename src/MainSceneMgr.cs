/*
 * Runs the game's main lobby scene and switches among its full-screen panels, which are indexed by
 * eMainMode. Start waits for tables and the scenario engine, queues character animation loads, and
 * then runs a chain of callbacks by method name: event notice, Room panel, then an opening
 * scenario or the attendance and package popups, and finally Start_Complete. ProcMenuButton jumps
 * straight to a panel and clears the back stack. ProcSubMenuButton pushes the current mode,
 * animates the panel out through ProcExitPanel, and that panel calls back by name into
 * ProcNextPanel, ProcPrevPanel or ClosePanelComplete. Every switch ends in LateProcSceneMode, and
 * while the object is enabled RecvEvent handles the server responses for this scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using dralelor;
using Utage;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Awake publishes this instance through P3GlobalDatas.scriptMainSceneMgr so other code can call
/// it. Many members here are reached only through SendMessage, Invoke or callback strings, so
/// renaming a method silently breaks its caller.
/// </summary>
public class MainSceneMgr : MonoBehaviour
{
	public GameObject goAnchor;

	/// <summary>
	/// Cached in Awake. Unity runs Awake before the first OnEnable, so the registration in OnEnable
	/// already sees this value.
	/// </summary>
	P3NetworkMgr _networkMgr = null;

	SystemMsgMgr _SMMgr = null;


	// Scene Mode
	public eMainMode currentMainSceneMode;
	/// <summary>
	/// Target of a backward switch: filled by OnClicked_PrevPanel or RemoveFirstMainModeFromStack,
	/// consumed by ProcPrevPanel, then reset to _None.
	/// </summary>
	public eMainMode prevMainSceneMode;
	/// <summary>
	/// Target of a forward switch: set by ProcSubMenuButton before the exit animation, read by
	/// ProcNextPanel when the animation calls back, then reset to _None.
	/// </summary>
	public eMainMode nextMainSceneMode;
	/// <summary>
	/// Back history. ProcSubMenuButton pushes the mode it leaves and OnClicked_PrevPanel pops it.
	/// ProcMenuButton and OnClicked_ClosePanel clear it, so an empty stack means the current panel
	/// was opened directly (see IsFirstPanel).
	/// </summary>
	Stack<eMainMode> _stackMainModes = new Stack<eMainMode>();
	eForgeMode _currForgeMode;

	/// <summary>
	/// One panel per mode, indexed by the enum's int value. ProcMenuButton's loop skips index 0 and
	/// null entries, but the other switch methods index this array directly.
	/// </summary>
	public GameObject[] aGoPanels = new GameObject[(int)eMainMode.Max];
	public GameObject goBGPanel1;
	public GameObject goBGPanel2;
	public GameObject goPanelMainMenu;
	public GameObject goPanelMenuInRoom;
	/// <summary>
	/// Armed when HeroAndBag is shown and consumed on the next return to Room, where all character
	/// new flags are cleared once.
	/// </summary>
	bool _bReadyForDisableCharacterNewFlag = false;

	/// <summary>
	/// False for the whole startup chain and set near the end of Start_Complete. AttendanceComplte
	/// checks it so a late attendance response cannot run Start_Complete a second time.
	/// </summary>
	public bool bStartComplete = false;

	bool _bPVPSceneModeStarted = false;

	public SystemMessagePanelMgr systemMessagePanelMgr;
	public UIInputUserNicknameMgr scriptUIInputUserNicknameMgr;
	public PanelEventNotice scriptUIEventNotice;
	public PanelEventMgr scriptUIEventMgr;
	public PanelEventUseMgr scriptUIEventUseMgr;
	
	/// <summary>
	/// Handles to the package popups that OpenStarterPackage and OpenFixedCharge create under the
	/// main menu.
	/// </summary>
	GameObject _goStarterPackage = null;
	GameObject _goFixedPackage = null;

	public WebViewMgr _webViewMgr = null;

	/// <summary>
	/// Card whose long press opened the hero info popup, kept until the popup closes so the card
	/// can be told to reset.
	/// </summary>
	UIHeroCard01Mgr _longPressedHeroCardMgr = null;

	#region Initialize & Start

	/// <summary>
	/// Resets per-scene global state each time the main scene loads, so values left by a previous
	/// battle or PVP visit do not leak into the lobby.
	/// </summary>
	void Awake()
	{
		PanelBorderMgr.Instance.SetSceneSize( 1024, 1280, false );

		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init(null);
	
		// Published first so later code in this object's startup, and other scripts, can reach the
		// manager through the global. OnDestroy undoes it.
		P3GlobalDatas.scriptMainSceneMgr = this;
		P3GameMgr.Instance.pvpMgr.bInitedFromSever = false;
		P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eNone;
		P3GlobalDatas.currAssist = null;

		scriptUIEventMgr.gameObject.SetActive(true);
		scriptUIEventUseMgr.gameObject.SetActive(true);
	}

	#region OnEnable & OnDisable.

	/// <summary>
	/// Routes network responses for the MainScene object type to RecvEvent only while this object
	/// is enabled. OnDisable passes null to stop delivery.
	/// </summary>
	void OnEnable()
	{
		if ( _networkMgr != null )
		{
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene, RecvEvent );
		}
	}

	void OnDisable()
	{
		if ( _networkMgr != null )
		{
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene, null );
		}
	}
	#endregion
	
	/// <summary>
	/// Startup runs as a coroutine because it must wait frame by frame, first for table bundles and
	/// then for the scenario engine. Everything after those waits reads table and scenario data.
	/// </summary>
	IEnumerator Start()
	{       
        bStartComplete = false;

        // The tables load asynchronously, and the loop polls isLoadSucc once per end of frame. If
        // loading never succeeds, startup never continues.
        P3TableMgr.Instance.InitTablesFromBundle();
        while (!P3TableMgr.Instance.isLoadSucc)
        {
            yield return new WaitForEndOfFrame();
        }
	
		Localization.LoadLocalizationPatch(false);


		P3GlobalDatas.SetGameSpeedForMain();
		P3GameMgr.Instance.Load();
		P3GlobalEventMgr.Instance.Init();

		P3EffectManager.Instance.InitEffectManager();

		#region P3AdvEngineMgr 초기화 및 시작


		// The setting asset and the two scenario assets come from the scenario bundle and are
		// passed to the engine together. The array order (main scenarios first, event scenarios
		// second) is the order Init receives them in.
		AdvSettingDataManager settingData = P3BundleMgr.Instance.m_ScenarioBundle.Load( "Scenario_JP Setting", typeof( AdvSettingDataManager ) ) as AdvSettingDataManager;
		var scenarioData0 = P3BundleMgr.Instance.m_ScenarioBundle.Load( "Scenario_JP", typeof( AdvScenarioDataExported ) ) as AdvScenarioDataExported;
		var scenarioData1 = P3BundleMgr.Instance.m_ScenarioBundle.Load( "Scenario_JP_Event", typeof( AdvScenarioDataExported ) ) as AdvScenarioDataExported;
		AdvScenarioDataExported[] aScenarios = { scenarioData0, scenarioData1 };
		P3AdvEngineMgr.Instance.Init( settingData, aScenarios );
        // Blocks until the scenario engine starter clears bWaitStarting, so PlayScenario calls
        // later in the chain find the scenarios loaded.
        while( P3AdvEngineMgr.Instance.advEngineStarter.bWaitStarting )
        {// 시나리오 로딩 대기
            yield return new WaitForEndOfFrame();
        }
		#endregion

		// dd 시뮬레이션 모드 실캐릭 생성
		if ( P3GlobalDatas.bUseServer == false && P3GameMgr.Instance.iNextNewSN == 1 )
		{
            // Offline-only setup: when there is no server and iNextNewSN is still 1, it is
            // incremented, TEST builds data, and Save then Load round-trip it before the UI reads
            // character data.
            P3GameMgr.Instance.iNextNewSN++;
            P3GameMgr.Instance.TEST();

            P3GameMgr.Instance.Save();
            P3GameMgr.Instance.Load();
		}

		#region 월드 정보 UI 갱신.

		if ( P3GlobalDatas.scriptUIMainTopInfoMgr != null )
		{
			P3GlobalDatas.scriptUIMainTopInfoMgr.UpdateAllInfo();
		}
		#endregion

		#region 캐릭터 에니메이션 읽어들일 때 까지 어싱크로 대기...

		// Character animations load asynchronously. The rest of startup continues from
		// Start_LoadingComplete, either by name once the last queued character has loaded or
		// directly when nothing needs loading.
		if ( P3GameMgr.Instance.dicCharacters.Count > 0 )
		{
			Queue<P3Character> queueLoadCharacters = new Queue<P3Character>();		// 미리 전체 character 중 로딩해야할 list를 만들고 그 count를 기준으로 함수 결정... 즉 마지막이 아닌 count가 남은 경우 아무함수 호출하지 않도록
			// Characters are skipped when null, when only party members are shown and this one is
			// not in any party, or when loading is limited to the current party and this one is
			// not in it.
			foreach ( P3Character ca in P3GameMgr.Instance.dicCharacters.Values )
			{
				if ( ca == null )
					continue;

				if ( P3GlobalDatas.bShowPartyMemberOnlyInRoom == true && P3GameMgr.Instance.partyListMgr.IsPartyMemeber(ca.iSN) == false )
					continue;

				if ( P3Defines.System.USE_CURRENT_PARTY_ONLY_WHEN_HERO_LOADING == true && P3GameMgr.Instance.partyListMgr.currentPartyMgr.IsContainCharacter(ca.iSN) == false )
					continue;

				queueLoadCharacters.Enqueue( ca );
			}
			// Queuing first gives the count up front, so only the last character dequeued carries
			// this object and the callback name. For three characters, the first two are added
			// with null callbacks and the third with "Start_LoadingComplete", so the chain resumes
			// exactly once.
			if ( queueLoadCharacters.Count > 0 )
			{
				while ( queueLoadCharacters.Count > 0 )
				{
					P3Character ca = queueLoadCharacters.Dequeue();
					if ( queueLoadCharacters.Count == 0 )
					{
						P3AniObjectMgr.Instance.AddAniObject( ca, gameObject, "Start_LoadingComplete" );
					}
					else
					{
						P3AniObjectMgr.Instance.AddAniObject( ca, null, null );
					}
				}
			}
			else
			{
				// Every character was filtered out, so there is nothing to wait for and startup
				// continues at once.
				Start_LoadingComplete();
			}
		}
		else
		{
			// No characters exist, so startup continues at once.
			Start_LoadingComplete();
		}
		#endregion

		PanelTutorialMgr.ResetShowPartyMemberElementWarnningInfo();
	}

	/// <summary>
	/// Waits each frame until the event notice image has loaded, plus one more frame, before the
	/// Room panel is shown. After that it schedules the next startup step one second later through
	/// Invoke by name.
	/// </summary>
	private IEnumerator LoadingComplete_CheckEventNotice()
	{
		while (!scriptUIEventNotice.bImageLoaded)
		{
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForEndOfFrame();

		ProcMenuButton( eMainMode.Room );
		Invoke( "Start_HeroEffectLoadingComplete", 1.0f );
	}

	void Start_LoadingComplete()
	{
		// Started by name because this method is itself reached by name from P3AniObjectMgr's
		// completion callback or directly from Start.
		StartCoroutine("LoadingComplete_CheckEventNotice");
	}

	/// <summary>
	/// Records the notice's event type and asks the server for the user's state in the current
	/// notice event. The RES_EVENT_USER_INFO case in RecvEvent continues from here and opens the
	/// event tower.
	/// </summary>
	public void OnClicked_GoEvent()
	{
		P3GlobalDatas._EventType = P3GameMgr.Instance.eventDungeonMgr.GetEventType();
		P3NetworkMgr.Instance.controller.ReqEventUserInfo( (long)P3GlobalDatas._currNoticeEvent );
		scriptUIEventNotice.gameObject.SetActive(false);
	}

	public void OnClicked_CloseEventNotice()
	{
		scriptUIEventNotice.gameObject.SetActive(false);
	}

	/// <summary>
	/// Three outcomes. If no tutorial is running and scenario 0 starts, music stops and the
	/// scenario calls Start_Complete by name when it ends; the &amp;&amp; means PlayScenario is not
	/// even tried during a tutorial. Otherwise, on a server session with attendance not yet checked
	/// and the tutorial flag at 399 or more, the attendance check runs, and its response later
	/// reaches AttendanceComplte. In every other case Start_Complete runs now.
	/// </summary>
	void Start_HeroEffectLoadingComplete()
	{
		if ( !PanelTutorialMgr.isRunning && P3AdvEngineMgr.Instance.PlayScenario(0, true, gameObject, "Start_Complete") ) {
			P3MusicPlayer.Instance.Stop();
		} 
		else if( P3GlobalDatas.bUseServer && !P3GlobalDatas.bIsCheckAttendance && (int)P3TutorialMgr.GetTutotialTypeFlag() >= 399 ) { 
			//메인 진입후 출석체크
			P3GlobalEventMgr.Instance.CheckAttendance();
		} else {
			Start_Complete();
		}
	}

	/// <summary>
	/// First link of the popup chain: starter package, then fixed charge, then attendance. Each Try
	/// method returns true only when it opened a popup that will call the next link by name on
	/// close; false means this code calls the next link itself.
	/// </summary>
	void Start_CheckShowStarterPackage()
	{
		if ( TryOpenStarterPackage( gameObject, "Start_CheckShowFixedPackage" ) == false )
		{
			Start_CheckShowFixedPackage();
		}
	}

	void Start_CheckShowFixedPackage()
	{
		if ( TryOpenFixedCharge( gameObject, "Start_CheckShowAttendance" ) == false )
		{
			Start_CheckShowAttendance();
		}
	}

	/// <summary>
	/// Last link of the chain: it opens the attendance panel and refreshes the letter and friend
	/// counters.
	/// </summary>
	void Start_CheckShowAttendance()
	{
		ProcMenuButton( eMainMode.Attendance );
		RequestNewEventCount();
	}

	/// <summary>
	/// Finishes startup only if it has not finished already, so repeated attendance or event
	/// callbacks are harmless.
	/// </summary>
	public void AttendanceComplte()
	{
		if ( bStartComplete == false )
			Start_Complete();
	}
	
	/// <summary>
	/// Final startup step. It decides between tutorials and reopening the tower panel the player
	/// came back from, fires the lobby's server requests, starts chat and BGM, marks startup done,
	/// and may show a package popup or the web view.
	/// </summary>
	void Start_Complete()
	{
		// The event list is not requested during a tutorial; its response can open the event
		// notice popup.
		if ( PanelTutorialMgr.isRunning == false )
		{
			ReqEventList();
		}

		// 메인 씬 시작시 진행할 튜토리얼 설정 및 체크.
		if ( PanelTutorialMgr.isRunning == true && PanelTutorialMgr.currTutorialType != eTutorialType.Scenario3_Clear && PanelTutorialMgr.currTutorialType != eTutorialType.EliteTower1_Clear && PanelTutorialMgr.currTutorialType != eTutorialType.WeekTower1_Clear )
		{
			// A running tutorial (other than the three clear types listed) takes priority, so its
			// main-scene tutorials are shown instead of preparing a tower return.
			PanelTutorialMgr.CheckAndShowTutorialsWhenEnterMainScene();
		}
		else if ( P3GlobalDatas.bStartPanelDungeon == true )
		{
			// Returning from the normal tower: when the cleared floor equals the dungeon table's
			// row count there is no next floor, so bOpenNextFloor is cleared. Otherwise, if a next
			// floor is pending, it checks whether that floor starts a new area.
			if ( P3GlobalDatas.currTowerType == eTowerType.Normal )
			{
				int dungeonCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
				if ( (int)P3GameMgr.Instance.aClearedMaxFloor[1] == dungeonCount )
				{
					P3GlobalDatas.bOpenNextFloor = false;
				}
				else if ( P3GlobalDatas.bOpenNextFloor == true )
				{
					// Example: cleared floor 10 is in area 1 and floor 11 is in area 2, so
					// iOpenNextArea becomes 2. If floor 11 is also in area 1, or either row is
					// missing, it becomes 0.
					P3TIDungeon tiCurrDungeon = P3TableMgr.Instance.GetDungeonData( eTowerType.Normal, (int)P3GameMgr.Instance.aClearedMaxFloor[1], 0 );
					P3TIDungeon tiNextDungeon = null;
					if ( tiCurrDungeon != null )
						tiNextDungeon = P3TableMgr.Instance.GetDungeonData( eTowerType.Normal, tiCurrDungeon.floor + 1, 0 );

					if ( tiCurrDungeon != null && tiNextDungeon != null && tiCurrDungeon.area_type != tiNextDungeon.area_type )
						P3GlobalDatas.iOpenNextArea = tiNextDungeon.area_type;
					else
						P3GlobalDatas.iOpenNextArea = 0;
				}
			}
		}
		else
		{
			PanelTutorialMgr.CheckAndShowTutorialsWhenEnterMainScene();
		}

		// The same tutorial test again: while that tutorial runs, the pending tower return is
		// dropped, and new-event counts are requested only past tutorial type 399.
		if ( PanelTutorialMgr.isRunning == true && PanelTutorialMgr.currTutorialType != eTutorialType.Scenario3_Clear && PanelTutorialMgr.currTutorialType != eTutorialType.EliteTower1_Clear && PanelTutorialMgr.currTutorialType != eTutorialType.WeekTower1_Clear )
		{
			P3GlobalDatas.bStartPanelDungeon = false;

			if ( (int)PanelTutorialMgr.currTutorialType > 399 )
				RequestNewEventCount();
		}
		else
		{
			// Normal path: it refreshes counters and attendance, level-up state, user info,
			// achievements and reward counts before any panel reopens.
			RequestNewEventCount();

			// bIsCheckAttendance is set by the RES_ATTENDANCE_LIST response, so the attendance
			// check runs at most once while it stays true.
			if ( !P3GlobalDatas.bIsCheckAttendance && (int)P3TutorialMgr.GetTutotialTypeFlag() >= 399 )
				P3GlobalEventMgr.Instance.CheckAttendance();

			P3GlobalEventMgr.Instance.CheckUserLevelUp(null, null);

			P3GlobalDatas.UpdateAllUserInfo();
			// Only a server session fetches the achievement list, but the local completion check
			// runs either way.
			if ( P3GlobalDatas.bUseServer )
				_networkMgr.controller.ReqAchieveList();
			P3GlobalEventMgr.Instance.CheckAllAchievementComplete();
			P3GlobalDatas.UpdateRewardCount();

			// Reopens the panel that matches the tower type played before entering the scene. The
			// flag is cleared first so a later Start_Complete does not reopen it again.
			if ( P3GlobalDatas.bStartPanelDungeon == true )
			{
				P3GlobalDatas.bStartPanelDungeon = false;

				switch ( P3GlobalDatas.currTowerType )
				{
				case eTowerType.Normal:
					ProcMenuButton(eMainMode.Tower);
					break;

				// These tower types reopen the tower panel but clear bOpenNextFloor, so only the
				// normal tower uses the next-floor and next-area data prepared above.
				case eTowerType.Elite:
				case eTowerType.Week:
				case eTowerType.Element:
					P3GlobalDatas.bOpenNextFloor = false;
					ProcMenuButton(eMainMode.Tower);
					break;

				// A positive iSuperBossIndex returns to the tower panel; otherwise the
				// wanted-monster panel opens directly.
				case eTowerType.SuperBoss:
					if ( P3GlobalDatas.iSuperBossIndex > 0 )
						ProcMenuButton(eMainMode.Tower);
					else
						ProcMenuButton(eMainMode.SuperBoss);
					break;

				case eTowerType.PVP:
					ProcMenuButton(eMainMode.PVP);
					break;

				case eTowerType.Castle:
					ProcMenuButton(eMainMode.Castle);
					break;

				case eTowerType.EventRandomGiantBoss:
				case eTowerType.EventSummonGiantBoss:
				case eTowerType.EventNpcShop:
				case eTowerType.EventNpcPresent:
					ProcMenuButton(eMainMode.EventTower);
					break;

				case eTowerType.EventGiant:
					ProcMenuButton(eMainMode.EventGiantBoss);
					break;
				}
			}
		}
		
		// Full chat is checked only once the tutorial flag is at least 1, but the one-line chat is
		// always shown.
		if ( (int)P3TutorialMgr.GetTutotialTypeFlag() >= 1 )
			PhotonChat.CheckAndShowChatWhenEnterScene();
		PhotonChat.Instance.ShowOneLineChat(true);
		
		// 메인 BGM 사운드 플레이
		PlayBGM();

        // Each of these requests does nothing without a server (see the methods below); their
        // responses are handled in RecvEvent.
        RequestWaveInfo();
		RequestGiantBossInfo();
		ReqDevilCastleInfo();


		PanelBorderMgr.Instance.LoadingComplete( gameObject, "Start_PanelBorderMgrLoadingComplete" );

		// Set before the package logic below, so any AttendanceComplte that arrives from now on is
		// a no-op.
		bStartComplete = true;

		// Give-up package offer: it applies only on Room with no tutorial, when the room has no
		// tutorial to show and the give-up flag is set, and the flag is cleared so the offer
		// happens once.
		if ( currentMainSceneMode == eMainMode.Room && PanelTutorialMgr.isRunning == false && P3GlobalDatas.scriptPanelMainRoomMgr != null )
		{
			if( P3GlobalDatas.scriptPanelMainRoomMgr.CheckTutorial() == false && P3TutorialMgr.isShowPackageByGiveup == true )
			{
				P3TutorialMgr.isShowPackageByGiveup = false;

				int giveupCount = P3TutorialMgr.GetGiveupCountOnToday();
				// Today's give-up count picks the popup. Counts 1 and 3 try the starter package,
				// counts 0, 2 and 4 try the fixed charge, and 5 or more show nothing. Null target
				// and callback mean nothing is chained after it closes.
				if ( giveupCount <= 4 )
				{
					if ( giveupCount % 2 == 1 )
						TryOpenStarterPackage( null, null );
					else
						TryOpenFixedCharge( null, null );
				}
			}
		}

		// bFirstAttendance is set when RES_ATTENDANCE_LIST reports a reward just received. It is
		// cleared here so the web view opens once per reward.
		if ( PanelTutorialMgr.isRunning == false && P3GameMgr.Instance.bFirstAttendance )
		{
			P3GameMgr.Instance.bFirstAttendance = false;
			_webViewMgr.ActiveWebView();
		}
	}

	private void Start_PanelBorderMgrLoadingComplete()
	{
	}
	#endregion

	#region OnDestroy.

	void OnDestroy()
	{
		// Cleared only if the global still points to this instance, so a newer main scene manager
		// that registered in its own Awake is not wiped.
		if ( P3GlobalDatas.scriptMainSceneMgr == this )
		{
			P3GlobalDatas.scriptMainSceneMgr = null;
		}
	}
	#endregion

	// 현재 표시중인 파티의 에니 추가odj를 매니저에 임시 저장함.
	public void SetCurrentPartyAniObjectToMgr()
	{
		// Unused animation objects are released first, so the manager then holds only the party
		// objects the room hands over.
		P3AniObjectMgr.Instance.ClearUnUsedAniObjects();

		if ( P3GlobalDatas.scriptPanelMainRoomMgr != null )
		{
			P3GlobalDatas.scriptPanelMainRoomMgr.SetCurrentPartyAniObjectToMgr();
		}
	}

	#region 메세지 핸들러

	#region 캐릭 아이콘, 파티원 아이콘 관련 핸들러

	// 상단 파티원 아이콘 클릭시.
	void OnClicked_HeroIconFromPartyList()
	{
		// What a party icon click does depends on the current mode. The slot index used below is
		// read from P3GlobalDatas.currSelectedPartyMemberSlotIndex, which must already be set.
		Debug.Log( string.Format( "OnClicked_HeroIconFromPartyList : {0}", P3GlobalDatas.currSelectedPartyMemberSlotIndex ) );

		switch ( currentMainSceneMode )
		{
		// In Room with no selected character the click opens the party-member picker; with one it
		// opens that character's detail via SendMessage on this object.
		case eMainMode.Room:
			if ( P3GlobalDatas.currSelectedCharacter == null )
			{
				P3GlobalDatas.currHeroSelectType = eHeroSelectType.PartyMember;

				OnClicked_MenuButton_HeroSelect();
			}
			else
			{
				gameObject.SendMessage( "OnClicked_MenuButton_HeroDetail", SendMessageOptions.DontRequireReceiver );
			}
			break;

		case eMainMode.HeroDetail:
            aGoPanels[(int)eMainMode.HeroDetail].SendMessage( "Init", SendMessageOptions.DontRequireReceiver );
			break;
		case eMainMode.HeroSelect:
			aGoPanels[(int)eMainMode.HeroSelect].SendMessage( "UpdateListContents", SendMessageOptions.DontRequireReceiver );
			break;

		case eMainMode.PVP:
		case eMainMode.Tower:
            // In PVP and Tower an empty slot (member SN 0) opens the picker as a sub-panel and a
            // filled slot opens hero detail, so Back returns to the tower or PVP panel.
            if( P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMemberSNs[P3GlobalDatas.currSelectedPartyMemberSlotIndex] == 0 )
			{
				OnClicked_SubMenuButton_HeroSelect_Party();
			}
			else
			{
				OnClicked_SubMenuButton_HeroDetail();
			}
			break;

		// The wanted-monster panel always opens the party-member picker, whether or not the slot
		// is filled.
		case eMainMode.SuperBoss:
			P3GlobalDatas.currHeroSelectType = eHeroSelectType.PartyMember;
			OnClicked_SubMenuButton_HeroSelect_Party();
			break;
		}
	}

	#endregion

	#region Party 변경 관련 핸들러.

	void OnChange_CurrentParty()
	{
		// On a server session the party change completes only when RES_SELECT_PARTY succeeds;
		// offline it completes immediately.
		if ( P3GlobalDatas.bUseServer == true )
		{
			_networkMgr.controller.ReqSelectParty( P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex );
			Debug.Log( string.Format( "NSend ReqSelectParty. {0}", P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex ) );
		}
		else
		{
			ChangePartyComplete();
		}
	}

	/// <summary>
	/// Only HeroSelect reacts to a finished party change; every other mode ignores it.
	/// </summary>
	void ChangePartyComplete()
	{
		switch ( currentMainSceneMode )
		{
		case eMainMode.HeroSelect:
			if ( P3GameMgr.Instance.partyListMgr.currentPartyMgr != null )
			{
				// Selection moves to member slot 1 of the new party, and the list is rebuilt
				// through SendMessage so the picker shows that party.
				P3GlobalDatas.currSelectedCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(1);
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = 1;
				aGoPanels[(int)eMainMode.HeroSelect].SendMessage( "UpdateListContents", SendMessageOptions.DontRequireReceiver );
			}
			break;
		}
	}
	#endregion

	void OnClicked_UnderConstruct( GameObject go )
	{
		SystemMsgMgr.Instance.ShowNotCompleteMessage();
	}

	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	#region 메인 메뉴 핸들러.

	// Room 메뉴 선택시.
	void OnClicked_MenuButton_Room()
	{
		ProcMenuButton( eMainMode.Room );
	}

	// Hero 메뉴 선택시.
	void OnClicked_MenuButton_HeroAndBag()
	{
		P3GlobalDatas.currHeroSelectType = eHeroSelectType._None;
		ProcMenuButton( eMainMode.HeroAndBag );
	}

	// 캐릭터 상세정보 씬 선택시.
	void OnClicked_MenuButton_HeroDetail()
	{
		ProcMenuButton( eMainMode.HeroDetail );
	}

	// 캐릭 및 편성 선택씬 선택시.
	void OnClicked_MenuButton_HeroSelect()
	{
		ProcMenuButton( eMainMode.HeroSelect );
	}

	// 캐릭터 소환 씬 진입.
	void OnClicked_MenuButton_HeroSummon()
	{
		ProcMenuButton( eMainMode.HeroSummon );
	}

	/// <summary>
	/// From Room this is a direct menu jump; from any other panel it is a sub-panel, so Back
	/// returns to the panel it was opened from. The LetterBox and Quest handlers below follow the
	/// same rule.
	/// </summary>
	void OnClicked_MenuButton_Friend()
	{
		if ( currentMainSceneMode == eMainMode.Room )
			ProcMenuButton( eMainMode.Friend );
		else
			ProcSubMenuButton( eMainMode.Friend );
	}

	// 소환 상점 씬 선택시.
	void OnClicked_MenuButton_Shop()
	{
		// Clearing the product type before the switch lets the shop's Init start without a preset
		// product.
		P3GlobalDatas.currShopProductType = eShopProductType._None;
		ProcMenuButton( eMainMode.Shop );
	}

	// 데빌캐슬 준비 씬 선택시.
	void OnClicked_MenuButton_Castle()
	{
		ProcMenuButton( eMainMode.Castle );
	}

	// 쪽지함 씬 선택시.
	void OnClicked_LetterBox()
	{
		if ( currentMainSceneMode == eMainMode.Room )
			ProcMenuButton( eMainMode.LetterBox );
		else
			ProcSubMenuButton( eMainMode.LetterBox );
	}

	void OnClicked_MenuButton_Cheat()
	{
		ProcMenuButton( eMainMode.Cheat );
	}

	// 알림 씬 선택시.
	void OnClicked_MenuButton_Alarm()
	{
		ProcMenuButton( eMainMode.Alarm );
	}

	// 출석부 씬 선택시.
	void OnClicked_MenuButton_Attendance()
	{
		ProcMenuButton( eMainMode.Attendance );
	}

	// 이벤트 타워 씬 선택시.
	public void OnClicked_MenuButton_Eventtower()
	{
		ProcMenuButton( eMainMode.EventTower );
	}

	// 이벤트 출석부 씬 선택시.
	public void OnClicked_MenuButton_EventAttendance()
	{
		ProcMenuButton( eMainMode.EventAttendance );
	}

	// 이벤트 출석부 정보 요청 
	public void OnClicked_EventAttendanceCheck()
	{
		ReqLoginEventLst();
	}

	// 디펜스 게임 씬 선택시.
	void OnClicked_MenuButton_CastleAttack()
	{
		ProcMenuButton( eMainMode.CastleAttack );
	}

	// 공지 메뉴 선택시.
	void OnClicked_MenuButton_Notice()
	{
	}

	// 쿠폰 입력 메뉴 선택시.
	void OnClicked_MenuButton_Coupon()
	{
	}

	// 옵션 메뉴 선택시.
	void OnClicked_MenuButton_Option()
	{
		ProcMenuButton( eMainMode.Option );
	}

	// 임무 메뉴 선택시.
	void OnClicked_MenuButton_Quest()
	{
		if ( currentMainSceneMode == eMainMode.Room )
			ProcMenuButton( eMainMode.Quest );
		else
			ProcSubMenuButton( eMainMode.Quest );
	}

	// 도감 씬 선택시.
	void OnClicked_MenuButton_HeroCollection()
	{
		ProcMenuButton( eMainMode.HeroCollection );
	}

	// Tower 메뉴 선택시.
	void OnClicked_MenuButton_Tower()
	{
        // Each warning method returns true after it has shown its message, which cancels entering
        // the tower: first when the current party cannot be used, then when it is empty.
        if ( SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty() == true )
		{
			return;
		}

		if ( SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty() == true )
		{
			return;
		}

		ProcMenuButton( eMainMode.Tower );
	}

	void OnClicked_MenuButton_TowerSuperBoss()
	{
		// Entry to the wanted-monster mode is gated twice. If CanUseWantedMon fails, an image
		// message is shown instead.
		if ( P3GameMgr.Instance.CanUseWantedMon() == false )
		{
			SystemMsgMgr.Instance.ShowSimpleImage( "3" );
			return;
		}

		// Without a running tutorial and with the flag below 2401, the opening tutorial is shown
		// in place of the panel. The player must open it again afterwards.
		if ( PanelTutorialMgr.isRunning == false && (int)P3TutorialMgr.GetTutotialTypeFlag() < 2401 )
		{
			PanelTutorialMgr.CheckAndShowTutorial( eTutorialType.WantedMon_Open, null, null );
			return;
		}

		// The tower type is set before the switch because the panel's Init and later battle code
		// read it.
		P3GlobalDatas.currTowerType = eTowerType.SuperBoss;
		ProcMenuButton( eMainMode.SuperBoss );
	}

	void OnClicked_MenuButton_TowerPVP()
	{
		ProcMenuButton( eMainMode.PVP );
	}

	void OnClicked_MenuButton_ScenarioViewer()
	{
		ProcMenuButton( eMainMode.ScenarioViewer );
	}

	void OnClicked_MenuButton_UserSkill()
	{
		// In friend mode the button does nothing.
		if ( P3GlobalDatas.isFriendMode == true )
		{
			return;
		}

		ProcMenuButton( eMainMode.UserSkill );
	}

	// Wave 선택시.
	void OnClicked_MenuButton_Wave()
	{
		ProcMenuButton( eMainMode.Wave );
	}

	// GiantBoss  선택시.
	void OnClicked_MenuButton_GiantBoss()
	{
		ProcMenuButton( eMainMode.GiantBoss );
	}
	#endregion

	#region 서브 메뉴 핸들러.
	// Tower To SuperBoss 메뉴 선택시.
	void OnClicked_SubMenuButton_TowerSuperBoss()
	{
		// Sets the tower type before the switch, as the menu version does, and pushes the tower so
		// Back returns to it.
		P3GlobalDatas.currTowerType = eTowerType.SuperBoss;
		ProcSubMenuButton( eMainMode.SuperBoss );
	}

    // Tower To EventTower 메뉴 선택시.
    void OnClicked_SubMenuButton_TowerEvent()
    {
		Debug.Log( "OnClicked_SubMenuButton_TowerEvent" );
    }

	// Tower To PVP  메뉴 선택시.
	void OnClicked_SubMenuButton_TowerPVP()
	{
		ProcSubMenuButton( eMainMode.PVP );
	}


	// PVP 리그 보상 메뉴 선택시.
	void OnClicked_SubMenuButton_PVPLeagueReward()
	{
		// Every reward or rank entry opens the same PVPLeagueReward panel. The list type must be
		// set before the switch because the panel's Init reads it to choose its content.
		P3GlobalDatas.currRewardListType = PanelPVPLeagueRewardMgr.eRewardListType.PVP;
		ProcSubMenuButton( eMainMode.PVPLeagueReward );
	}

	// Wave 보상 선택시.
	void OnClicked_SubMenuButton_WaveReward()
	{
		P3GlobalDatas.currRewardListType = PanelPVPLeagueRewardMgr.eRewardListType.Wave;
		ProcSubMenuButton( eMainMode.PVPLeagueReward );
	}

	// GiantBoss 보상 선택시
	void OnClicked_SubMenuButton_GiantBossReward()
	{
		P3GlobalDatas.currRewardListType = PanelPVPLeagueRewardMgr.eRewardListType.GiantBoss;
		ProcSubMenuButton( eMainMode.PVPLeagueReward );
	}

	// 데빌캐슬 랭킹 보상 선택시
	void OnClicked_SubMenuButton_DevilCastleRank()
	{
		P3GlobalDatas.currRewardListType = PanelPVPLeagueRewardMgr.eRewardListType.DevilCastleRank;
		ProcSubMenuButton( eMainMode.PVPLeagueReward );
	}
	
	// 이벤트 던전 보상 정보 선택시
	void OnClicked_SubMenuButton_EventDungeonReward()
	{
		P3GlobalDatas.currRewardListType = PanelPVPLeagueRewardMgr.eRewardListType.EventDungeonReward;
		ProcSubMenuButton( eMainMode.PVPLeagueReward );
	}
	
	// 이벤트 던전 랭킹 정보 선택시
	void OnClicked_SubMenuButton_EventDungeonRank()
	{
		P3GlobalDatas.currRewardListType = PanelPVPLeagueRewardMgr.eRewardListType.EventDungeonRank;
		ProcSubMenuButton( eMainMode.PVPLeagueReward );
	}
	

	// Hero Detail 메뉴 선택시.
	void OnClicked_SubMenuButton_HeroDetail()
	{
		ProcSubMenuButton( eMainMode.HeroDetail );
	}

	// Hero Select To 파티 구성 메뉴 선택시.
	void OnClicked_SubMenuButton_HeroSelect_Party()
	{
		P3GlobalDatas.currHeroSelectType = eHeroSelectType.PartyMember;
		ProcSubMenuButton( eMainMode.HeroSelect );
	}

	// Hero Select To Enchant 메뉴 선택시.
	void OnClicked_SubMenuButton_HeroSelect_Enchant()
	{
		// Characters at enchant level 5 or higher open the picker in evolution mode instead of
		// enchant mode.
		if ( P3GlobalDatas.currSelectedCharacter.iEnchantLevel >= 5 )
			P3GlobalDatas.currHeroSelectType = eHeroSelectType.Evoluation;
		else
			P3GlobalDatas.currHeroSelectType = eHeroSelectType.Enchant;

		ProcSubMenuButton( eMainMode.HeroSelect );
	}

	// Hero Select To 원소 레벨업 메뉴 선택시.
	void OnClicked_SubMenuButton_HeroSelect_ElementLvUp()
	{
		P3GlobalDatas.currHeroSelectType = eHeroSelectType.ElementLevelUp;
		ProcSubMenuButton( eMainMode.HeroSelect );
	}

	// Hero Select To SkillTransfer 메뉴 선택시.
	void OnClicked_SubMenuButton_HeroSelect_SkillTransfer()
	{
		// Any open system message is closed before the picker opens.
		OnClicked_CloseMessage();
		P3GlobalDatas.currHeroSelectType = eHeroSelectType.SkillTransfer;
		ProcSubMenuButton( eMainMode.HeroSelect );
	}

	// Item Equip 메뉴 선택시.
	void OnClicked_SubMenuButton_ItemEquip()
	{
		ProcSubMenuButton( eMainMode.ItemEquip );
	}

	// Skill 메뉴 선택시.
	void OnClicked_SubMenuButton_Skill()
	{
		ProcSubMenuButton( eMainMode.Skill );
	}

	// Friend To FriendRoom 메뉴 선택시.
	void OnClicked_SubMenuButton_FriendRoom()
	{
		Debug.Log( "OnClicked_SubMenuButton_FriendRoom" );
		ProcSubMenuButton( eMainMode.FriendRoom );
	}

	// Room To Tower 메뉴 선택시.
	void OnClicked_SubMenuButton_Tower()
	{
		ProcSubMenuButton( eMainMode.Tower );
	}

	// Room To Assist 메뉴 선택시.
	void OnClicked_SubMenuButton_Assist()
	{
		ProcSubMenuButton( eMainMode.Assist );
	}

	// Assist To BattleReady 메뉴 선택시.
	void OnClicked_SubMenuButton_BattleReady()
	{
		ProcSubMenuButton( eMainMode.BattleReady );
	}

	// 상점 메뉴 선택시.
	void OnClicked_SubMenuButton_Shop()
	{
		ProcSubMenuButton( eMainMode.Shop );
	}

	// 알림 메뉴 선택시.
	void OnClicked_SubMenuButton_Alarm()
	{
		ProcSubMenuButton( eMainMode.Alarm );
	}

	// CastleAttack 메뉴 선택시.
	void OnClicked_SubMenuButton_CastleAttack()
	{
		ProcSubMenuButton( eMainMode.CastleAttack ); 
	}

	// Option/NetworkCheck To Help 메뉴 선택시.
	void OnClicked_SubMenuButton_Help()
	{
		ProcSubMenuButton( eMainMode.Help );
	}

	// Help To HowToPlayCharacter 메뉴 선택시.
	void OnClicked_SubMenuButton_HelpSelectInfo()
	{
		ProcSubMenuButton( eMainMode.HelpSelectInfo );
	}

	// Option To 기기변경 메뉴 선택시.
	void OnClicked_SubMenuButton_DeviceChange()
	{
		ProcSubMenuButton( eMainMode.DeviceChange );
	}

    // 이벤트 던전 메뉴 선택시.
    void OnClicked_MenuButton_EventGiantBoss()
    {
        ProcSubMenuButton( eMainMode.EventGiantBoss );
    }

	// 이벤트 상점 메뉴 선택시.
	void OnClicked_MenuButton_EventShop()
	{
		ProcSubMenuButton( eMainMode.EventNpcShop );	//상인 NPC
	}

	void OnClicked_MenuButton_EventNpcPresent()
	{
		ProcSubMenuButton( eMainMode.EventNpcPresent );
	}

	// Shop To 소환 리스트 선택시.
	void OnClicked_SubMenuButton_SummonList()
	{
		ProcSubMenuButton( eMainMode.SummonList );
	}
	#endregion

	#region 닫기 버튼 선택시.
	// 현재 레이아웃 Close 버튼 처리.
	void OnClicked_PrevPanel()
	{
		// With history, the top entry becomes the back target and the current panel exits toward
		// ProcPrevPanel. Without history outside Room, the panel exits and Room reopens. At Room
		// itself, Back asks the global event manager to handle quitting.
		if ( _stackMainModes.Count > 0 )
		{
			prevMainSceneMode = _stackMainModes.Pop();
			ProcExitPanel( currentMainSceneMode, true, "ProcPrevPanel" );
		}
        else if ( currentMainSceneMode != eMainMode.Room ) 
		{
			prevMainSceneMode = eMainMode.Room;
			ProcExitPanel( currentMainSceneMode, true, "ClosePanelComplete" );
		}
        else
        {
			if ( Application.platform == RuntimePlatform.Android )
				P3GlobalEventMgr.Instance.SendMessage( "OnClicked_ApplicationQuit", SendMessageOptions.DontRequireReceiver );
			else
                P3GlobalEventMgr.Instance.SendMessage( "OnClicked_ApplicationQuit", SendMessageOptions.DontRequireReceiver );
        }
	}

	// 현재 레이아웃 Close 버튼 처리.
	void OnClicked_ClosePanel()
	{
		// Unlike Back, this drops the whole history and always lands on Room.
		_stackMainModes.Clear();

		prevMainSceneMode = eMainMode._None;
		nextMainSceneMode = eMainMode._None;
		// Leaving an event dungeon panel resets the event type and returns the tower type to
		// Normal, so later lobby code does not treat the session as an event.
		if ( P3GlobalDatas.IsEventDungeon() )
		{
			P3GlobalDatas._EventType = 0;
			P3GlobalDatas.currTowerType = eTowerType.Normal;
		}

		ProcExitPanel( currentMainSceneMode, true, "ClosePanelComplete" );			//본게임화면으로 돌아가려면 이 부분이다.
	}

	/// <summary>
	/// Drops the top history entry into prevMainSceneMode without switching panels, so the next
	/// Back skips one level. On an empty stack it does nothing.
	/// </summary>
	public void RemoveFirstMainModeFromStack()
	{
		if ( _stackMainModes.Count == 0 )
			return;

		prevMainSceneMode = _stackMainModes.Pop();
	}

	// 모드 닫기 완료 시 Room 모드 활성화.
	void ClosePanelComplete()
	{
		ProcMenuButton( eMainMode.Room );
	}
	#endregion

	#endregion

	#region 레이아웃 전환 관련 함수.

	// 씬 모드 닫기.
	void ProcExitPanel( eMainMode mainModeToExit, bool bToRight, string targetFunc )
	{
		// The exit animation runs on the panel of currentMainSceneMode, not on the mode passed in.
		// Each panel's PanelMoveExit slides out (toward the right when bToRight) and then calls
		// targetFunc by name on this object.
		GameObject goPanel = aGoPanels[(int)currentMainSceneMode];

		switch ( currentMainSceneMode )
		{
		case eMainMode.HeroAndBag:
			goPanel.GetComponent<PanelMainHeroAndBagMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.HeroDetail:
			goPanel.GetComponent<PanelMainHeroMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.HeroSelect:
			goPanel.GetComponent<PanelHeroSelectMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.HeroSummon:
			goPanel.GetComponent<PanelHeroSummonMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.ItemEquip:
			goPanel.GetComponent<PanelItemEquipMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Skill:
			goPanel.GetComponent<PanelSkillMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Tower:
			goPanel.GetComponent<PanelTower2Mgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Shop:
			goPanel.GetComponent<PanelShopMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Friend:
			goPanel.GetComponent<PanelFriendMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.FriendRoom:
			// FriendRoom has no exit animation, so the continuation is sent at once.
			this.gameObject.SendMessage( targetFunc, SendMessageOptions.DontRequireReceiver );
			break;
		case eMainMode.LetterBox:
			goPanel.GetComponent<PanelLetterBoxMgr>().PanelMoveExit(bToRight, this.gameObject, targetFunc);
			break;
		case eMainMode.Quest:
			goPanel.GetComponent<PanelQuestMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.SuperBoss:
			goPanel.GetComponent<PanelWantedMonMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.HeroCollection:
			goPanel.GetComponent<PanelHeroCollectionMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.PVP:
			goPanel.GetComponent<PanelPVPMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.PVPLeagueReward:
			goPanel.GetComponent<PanelPVPLeagueRewardMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Assist:
			goPanel.GetComponent<PanelSelectAssistMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.BattleReady:
			goPanel.GetComponent<PanelBattleReadyMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.ScenarioViewer:
			goPanel.GetComponent<PanelScenarioViewerMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Option:
			goPanel.GetComponent<PanelOptionMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Attendance:
			goPanel.GetComponent<PanelAttendanceMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.EventAttendance:
			goPanel.GetComponent<PanelEventAttendanceMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.UserSkill:
			goPanel.GetComponent<PanelUserSkillMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Wave:
			goPanel.GetComponent<PanelWaveMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.GiantBoss:
			goPanel.GetComponent<PanelGiantBossMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Alarm:
			goPanel.GetComponent<PanelAlarmOptionMgr>().PanelMoveExit(bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Castle:
			goPanel.GetComponent<PanelCastleReadyMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.CastleAttack:
			goPanel.GetComponent<PanelCastleAttackMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.Help:
			goPanel.GetComponent<PanelHelpMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.HelpSelectInfo:
			goPanel.GetComponent<PanelHelpSelectInfoMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.DeviceChange:
			goPanel.GetComponent<PanelDeviceChangeMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.EventTower:
			goPanel.GetComponent<PanelEventTowerMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.EventGiantBoss:
			goPanel.GetComponent<PanelEventGiantBossMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.EventNpcShop:
			goPanel.GetComponent<PanelEventShopMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.EventNpcPresent:
			goPanel.GetComponent<PanelEventPresentMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		case eMainMode.SummonList:
			goPanel.GetComponent<PanelSummonListMgr>().PanelMoveExit( bToRight, this.gameObject, targetFunc );
			break;
		default:
			// Modes without an exit animation, Room among them, continue at once. With
			// DontRequireReceiver, a misspelled targetFunc does nothing and raises no error.
			this.gameObject.SendMessage( targetFunc, SendMessageOptions.DontRequireReceiver );
			break;
		}
	}

	// 이전 씬 모드 활성화.
	void ProcPrevPanel()
	{
		// Continuation after a backward exit animation: it deactivates the current panel,
		// activates the stored previous one, makes it current and runs its Init with the arguments
		// for a return.
		if ( ProcBeforePanelClose( prevMainSceneMode ) == false )
		{
			return;
		}

		aGoPanels[(int)currentMainSceneMode].SetActive( false );

		GameObject goPanel = aGoPanels[(int)(prevMainSceneMode)];
		goPanel.SetActive( true );

		currentMainSceneMode = prevMainSceneMode;

		switch ( prevMainSceneMode )
		{
		case eMainMode.Room:
			goPanel.GetComponent<PanelMainRoomMgr>().Init();
			break;
		case eMainMode.HeroAndBag:
			goPanel.GetComponent<PanelMainHeroAndBagMgr>().Init();
			break;
		case eMainMode.HeroDetail:
            goPanel.GetComponent<PanelMainHeroMgr>().Init( true );
			break;
		case eMainMode.HeroSelect:
			goPanel.GetComponent<PanelHeroSelectMgr>().Init();
			break;
		case eMainMode.HeroSummon:
			goPanel.GetComponent<PanelHeroSummonMgr>().Init( PanelHeroSummonMgr.eSummonPhase.Phase2 );
			break;
		case eMainMode.Tower:
			goPanel.GetComponent<PanelTower2Mgr>().Init();
			break;

		case eMainMode.ItemEquip:
			goPanel.GetComponent<PanelItemEquipMgr>().Init();
			break;
		case eMainMode.Skill:
			// The skill panel gets Init(false) on the way back and Init(true) on the way forward
			// in ProcNextPanel, so changing that argument changes how each direction rebuilds the
			// panel.
			goPanel.GetComponent<PanelSkillMgr>().Init( false );
			break;
		case eMainMode.Shop:
			goPanel.GetComponent<PanelShopMgr>().Init();
			break;

		case eMainMode.Friend:
			goPanel.GetComponent<PanelFriendMgr>().Init();
			break;
		case eMainMode.LetterBox:
			goPanel.GetComponent<PanelLetterBoxMgr>().Init();
			break;
		case eMainMode.Quest:
			goPanel.GetComponent<PanelQuestMgr>().Init();
			break;
		case eMainMode.SuperBoss:
			goPanel.GetComponent<PanelWantedMonMgr>().Init();
			break;
		case eMainMode.HeroCollection:
			goPanel.GetComponent<PanelHeroCollectionMgr>().Init();
			break;
		case eMainMode.PVP:
			goPanel.GetComponent<PanelPVPMgr>().Init();
			break;
		case eMainMode.PVPLeagueReward:
			goPanel.GetComponent<PanelPVPLeagueRewardMgr>().Init();
			break;
		case eMainMode.Assist:
			goPanel.GetComponent<PanelSelectAssistMgr>().Init();
			break;
		case eMainMode.BattleReady:
			goPanel.GetComponent<PanelBattleReadyMgr>().Init();
			break;
		case eMainMode.ScenarioViewer:
			goPanel.GetComponent<PanelScenarioViewerMgr>().Init();
			break;
		case eMainMode.UserSkill:
			goPanel.GetComponent<PanelUserSkillMgr>().Init();
			break;
		case eMainMode.Wave:
			goPanel.GetComponent<PanelWaveMgr>().Init();
			break;
		case eMainMode.GiantBoss:
			goPanel.GetComponent<PanelGiantBossMgr>().Init();
			break;
		case eMainMode.Option:
			goPanel.GetComponent<PanelOptionMgr>().Init();
			break;
		case eMainMode.Alarm:
			goPanel.GetComponent<PanelAlarmOptionMgr>().Init();
			break;
		case eMainMode.Castle:
			goPanel.GetComponent<PanelCastleReadyMgr>().Init();
			break;
		case eMainMode.CastleAttack:
			goPanel.GetComponent<PanelCastleAttackMgr>().Init();
			break;
		case eMainMode.Help:
			goPanel.GetComponent<PanelHelpMgr>().Init();
			break;
		case eMainMode.HelpSelectInfo:
			goPanel.GetComponent<PanelHelpSelectInfoMgr>().Init();
			break;
		case eMainMode.DeviceChange:
			goPanel.GetComponent<PanelDeviceChangeMgr>().Init();
			break;
		case eMainMode.EventAttendance:
			goPanel.GetComponent<PanelEventAttendanceMgr>().Init();
			break;
		case eMainMode.EventTower:
			goPanel.GetComponent<PanelEventTowerMgr>().Init();
			break;
		case eMainMode.EventGiantBoss:
			goPanel.GetComponent<PanelEventGiantBossMgr>().Init();
			break;
		case eMainMode.EventNpcShop:
			goPanel.GetComponent<PanelEventShopMgr>().Init();
			break;
		case eMainMode.EventNpcPresent:
			goPanel.GetComponent<PanelEventPresentMgr>().Init();
			break;
		case eMainMode.SummonList:
			goPanel.GetComponent<PanelSummonListMgr>().Init();
			break;
		}

		// Cleared so a stale back target cannot be reused by a later switch.
		prevMainSceneMode = eMainMode._None;

		LateProcSceneMode();
	}

	// 다음 씬 모드 활성화.
	void ProcNextPanel()
	{
		// Continuation after a forward exit animation. The mode being left is recorded as
		// prevMainSceneMode before the switch, and Room has no Init case here because sub-panels
		// never lead forward to Room.
		if ( ProcBeforePanelClose( nextMainSceneMode ) == false )
		{
			return;
		}

		aGoPanels[(int)currentMainSceneMode].SetActive( false );

		GameObject goPanel = aGoPanels[(int)(nextMainSceneMode)];
		goPanel.SetActive( true );

		prevMainSceneMode = currentMainSceneMode;
		currentMainSceneMode = nextMainSceneMode;

		switch ( nextMainSceneMode )
		{
		case eMainMode.HeroDetail:
            goPanel.GetComponent<PanelMainHeroMgr>().Init( true );
			break;
		case eMainMode.HeroSelect:
			goPanel.GetComponent<PanelHeroSelectMgr>().Init();
			break;
		case eMainMode.ItemEquip:
			goPanel.GetComponent<PanelItemEquipMgr>().Init();
			break;
		case eMainMode.Skill:
            goPanel.GetComponent<PanelSkillMgr>().Init( true );
			break;
		case eMainMode.Friend:
			goPanel.GetComponent<PanelFriendMgr>().Init();
			break;
		case eMainMode.FriendRoom:
			goPanel.GetComponent<PanelFriendRoomMgr>().Init();
			break;
		case eMainMode.LetterBox:
			goPanel.GetComponent<PanelLetterBoxMgr>().Init();
			break;
		case eMainMode.Quest:
			goPanel.GetComponent<PanelQuestMgr>().Init();
			break;
		case eMainMode.SuperBoss:
			goPanel.GetComponent<PanelWantedMonMgr>().Init();
			break;
		case eMainMode.HeroCollection:
			goPanel.GetComponent<PanelHeroCollectionMgr>().Init();
			break;
		case eMainMode.PVP:
			goPanel.GetComponent<PanelPVPMgr>().Init();
			break;
		case eMainMode.PVPLeagueReward:
			goPanel.GetComponent<PanelPVPLeagueRewardMgr>().Init();
			break;
		case eMainMode.Tower:
			goPanel.GetComponent<PanelTower2Mgr>().Init();
			break;
		case eMainMode.Assist:
			goPanel.GetComponent<PanelSelectAssistMgr>().Init();
			break;
		case eMainMode.BattleReady:
			goPanel.GetComponent<PanelBattleReadyMgr>().Init();
			break;
		case eMainMode.ScenarioViewer:
			goPanel.GetComponent<PanelScenarioViewerMgr>().Init();
			break;
		case eMainMode.Shop:
			goPanel.GetComponent<PanelShopMgr>().Init();
			break;
		case eMainMode.UserSkill:
			goPanel.GetComponent<PanelUserSkillMgr>().Init();
			break;
		case eMainMode.Wave:
			goPanel.GetComponent<PanelWaveMgr>().Init();
			break;
		case eMainMode.GiantBoss:
			goPanel.GetComponent<PanelGiantBossMgr>().Init();
			break;
		case eMainMode.Alarm:
			goPanel.GetComponent<PanelAlarmOptionMgr>().Init();
			break;
		case eMainMode.Option:
			goPanel.GetComponent<PanelOptionMgr>().Init();
			break;
		case eMainMode.CastleAttack:
			goPanel.GetComponent<PanelCastleAttackMgr>().Init();
			break;
		case eMainMode.Help:
			goPanel.GetComponent<PanelHelpMgr>().Init();
			break;
		case eMainMode.HelpSelectInfo:
			goPanel.GetComponent<PanelHelpSelectInfoMgr>().Init();
			break;
		case eMainMode.DeviceChange:
			goPanel.GetComponent<PanelDeviceChangeMgr>().Init();
			break;
		case eMainMode.EventAttendance:
			goPanel.GetComponent<PanelEventAttendanceMgr>().Init();
			break;
		case eMainMode.EventTower:
			goPanel.GetComponent<PanelEventTowerMgr>().Init();
			break;
        case eMainMode.EventGiantBoss:
            goPanel.GetComponent<PanelEventGiantBossMgr>().Init();
            break;
		case eMainMode.EventNpcShop:
			goPanel.GetComponent<PanelEventShopMgr>().Init();
			break;
		case eMainMode.EventNpcPresent:
			goPanel.GetComponent<PanelEventPresentMgr>().Init();
			break;
		case eMainMode.SummonList:
			goPanel.GetComponent<PanelSummonListMgr>().Init();
			break;
		}

		nextMainSceneMode = eMainMode._None;
		LateProcSceneMode();
	}

	/// <summary>
	/// Opens a panel on top of the current one and keeps history. Choosing the mode already shown
	/// behaves like Back instead of reopening it.
	/// </summary>
	void ProcSubMenuButton( eMainMode nextMainMode )
	{
		if ( CheckAndShowWarnningMessage_NotEnoughNormalTowerClear( nextMainMode ) )
		{
			return;
		}
		if ( currentMainSceneMode == nextMainMode )
		{
			OnClicked_PrevPanel();
			return;
		}

		// Pushed before the animation starts, so OnClicked_PrevPanel can find the mode to return
		// to.
		_stackMainModes.Push( currentMainSceneMode );

		nextMainSceneMode = nextMainMode;

		// bToRight is false for forward moves, so panels slide the opposite way from Back. The
		// switch finishes in ProcNextPanel, called by name.
		ProcExitPanel( nextMainMode, false, "ProcNextPanel" );
	}

	/// <summary>
	/// Runs side effects of leaving the current mode and returns whether the switch may go on.
	/// Nothing happens when the target mode equals the current one.
	/// </summary>
	bool ProcBeforePanelClose( eMainMode nextMainMode )
	{
		if ( currentMainSceneMode != nextMainMode )
		{
			// With the shared object manager on, leaving Room hands the room's animation objects
			// to the manager, except when going to SuperBoss.
			if ( P3GlobalDatas.bUseObjectMgr )
			{
				switch ( currentMainSceneMode )
				{
				case eMainMode.Room:
					// SuperBoss 진입 시에는 메인씬 객체를 매니저로 옮기지 않음.
					if ( nextMainMode != eMainMode.SuperBoss )
						P3GlobalDatas.scriptPanelMainRoomMgr.AllAniObjectToMgr();
					break;
				}
			}

			switch ( nextMainMode )
			{
			// PVP 파티가 아닌 상황에서 진입
			case eMainMode.PVP:
				_bPVPSceneModeStarted = true;

				// dd pvp 진입전에 0번 파티가 아닌 경우 0번 파티로 변경해 준다.
				if ( P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex != 0 )
				{
					// PVP uses party 0. Example: when party 3 is current, 3 is saved in
					// iBackupNormalPartyIndex and party 0 becomes current.
					P3GlobalDatas.iBackupNormalPartyIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex;
					P3GameMgr.Instance.partyListMgr.SetCurrentParty( 0 );
				}
				break;

			// These panels open from inside PVP, so the PVP party setup stays as it is.
			case eMainMode.HeroDetail:
			case eMainMode.HeroSelect:
			case eMainMode.PVPLeagueReward:
				break;

			default:
				_bPVPSceneModeStarted = false;

				// pvp 에서 각각의 파티로 돌아가야할때,
				if ( P3GlobalDatas.iBackupNormalPartyIndex > 0 )
				{
					// Leaving PVP for any other mode restores the saved party, for example 3, and
					// resets the backup to 0. A backup of 0 means nothing to restore, which
					// matches that party 0 was already current.
					P3GameMgr.Instance.partyListMgr.SetCurrentParty( P3GlobalDatas.iBackupNormalPartyIndex );
					P3GlobalDatas.iBackupNormalPartyIndex = 0;
				}

				break;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns true when entering nextMainMode is blocked by too few cleared normal-tower floors;
	/// the warning method has then already shown its message.
	/// </summary>
	bool CheckAndShowWarnningMessage_NotEnoughNormalTowerClear( eMainMode nextMainMode )
	{
		int iNeedFloor = 0;

		switch ( nextMainMode )
		{
		case eMainMode.ItemEquip:
			iNeedFloor = 5;
			break;
		case eMainMode.UserSkill:
			iNeedFloor = 9;
			break;
		case eMainMode.PVP:
			iNeedFloor = 10;
			break;
		}

		// UserSkill's floor is set back to 0 after the switch, so only ItemEquip (5) and PVP (10)
		// reach the floor check.
		if ( nextMainMode == eMainMode.UserSkill )
		{
			iNeedFloor = 0;
		}

		if ( iNeedFloor > 0 && _SMMgr.ShowWarnningMessage_NotEnoughNormalTowerClear( iNeedFloor, false ) )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Direct jump to a panel without animation. It applies the floor gate and leave-side effects
	/// and clears the history; choosing the current non-Room mode again closes it back to Room.
	/// </summary>
	void ProcMenuButton( eMainMode nextMainMode )
	{
		if ( CheckAndShowWarnningMessage_NotEnoughNormalTowerClear( nextMainMode ) )
		{
			return;
		}

		if ( ProcBeforePanelClose( nextMainMode ) == false )
		{
			return;
		}

		_stackMainModes.Clear();

		// Toggle case: the current panel animates out, and OnClicked_MenuButton_Room, called by
		// name, re-enters this method with Room.
		if ( currentMainSceneMode == nextMainMode && nextMainMode != eMainMode.Room )
		{
			nextMainMode = eMainMode.Room;
			nextMainSceneMode = nextMainMode;

			ProcExitPanel( nextMainMode, true, "OnClicked_MenuButton_Room" );
			return;
		}

		currentMainSceneMode = nextMainMode;

		GameObject goPanel = null;

		// Only the target panel is activated; every other panel is deactivated except Room's,
		// whose active state this loop never changes.
		for ( int i = 1; i < (int)eMainMode.Max; ++i )
		{
			if ( aGoPanels[i] == null )
				continue;

			if ( i == (int)currentMainSceneMode )
			{
				if ( aGoPanels[i].activeSelf == false )
					aGoPanels[i].SetActive( true );

				goPanel = aGoPanels[i];
			}
			else
			{
				if ( i == (int)eMainMode.Room )
					continue;

				if ( aGoPanels[i].activeSelf == true )
					aGoPanels[i].SetActive( false );
			}
		}

		switch ( currentMainSceneMode )
		{
		case eMainMode.Shop:
			goPanel.GetComponent<PanelShopMgr>().Init();
			break;
		case eMainMode.HeroAndBag:
			goPanel.GetComponent<PanelMainHeroAndBagMgr>().Init();
			break;
		case eMainMode.HeroDetail:
            goPanel.GetComponent<PanelMainHeroMgr>().Init( true );
			break;
		case eMainMode.HeroSelect:
			goPanel.GetComponent<PanelHeroSelectMgr>().Init();
			break;
		case eMainMode.HeroSummon:
			goPanel.GetComponent<PanelHeroSummonMgr>().Init( PanelHeroSummonMgr.eSummonPhase.Phase2 );
			break;
		case eMainMode.Friend:
			goPanel.GetComponent<PanelFriendMgr>().Init();
			break;
		case eMainMode.FriendRoom:
			goPanel.GetComponent<PanelFriendRoomMgr>().Init();
			break;
		case eMainMode.LetterBox:
			goPanel.GetComponent<PanelLetterBoxMgr>().Init();
			break;
		case eMainMode.Quest:
			goPanel.GetComponent<PanelQuestMgr>().Init();
			break;
		case eMainMode.SuperBoss:
			goPanel.GetComponent<PanelWantedMonMgr>().Init();
			break;
		case eMainMode.HeroCollection:
			goPanel.GetComponent<PanelHeroCollectionMgr>().Init();
			break;
		case eMainMode.PVP:
			goPanel.GetComponent<PanelPVPMgr>().Init();
			break;
		case eMainMode.PVPLeagueReward:
			goPanel.GetComponent<PanelPVPLeagueRewardMgr>().Init();
			break;
		case eMainMode.Tower:
			goPanel.GetComponent<PanelTower2Mgr>().Init();
			break;
		case eMainMode.Assist:
			goPanel.GetComponent<PanelSelectAssistMgr>().Init();
			break;
		case eMainMode.BattleReady:
			goPanel.GetComponent<PanelBattleReadyMgr>().Init();
			break;
		case eMainMode.ScenarioViewer:
			goPanel.GetComponent<PanelScenarioViewerMgr>().Init();
			break;
		case eMainMode.Option:
			goPanel.GetComponent<PanelOptionMgr>().Init();
			break;
		case eMainMode.Alarm:
			goPanel.GetComponent<PanelAlarmOptionMgr>().Init();
			break;
		case eMainMode.Attendance:
			goPanel.GetComponent<PanelAttendanceMgr>().Init();
			break;
		case eMainMode.EventAttendance:
			goPanel.GetComponent<PanelEventAttendanceMgr>().Init();
			break;
		case eMainMode.UserSkill:
			goPanel.GetComponent<PanelUserSkillMgr>().Init();
			break;
		case eMainMode.Wave:
			goPanel.GetComponent<PanelWaveMgr>().Init();
			break;
		case eMainMode.GiantBoss:
			goPanel.GetComponent<PanelGiantBossMgr>().Init();
			break;
		case eMainMode.Castle:
			goPanel.GetComponent<PanelCastleReadyMgr>().Init();
			break;
		case eMainMode.CastleAttack:
			goPanel.GetComponent<PanelCastleAttackMgr>().Init();
			break;
		case eMainMode.Help:
			goPanel.GetComponent<PanelHelpMgr>().Init();
			break;
		case eMainMode.HelpSelectInfo:
			goPanel.GetComponent<PanelHelpSelectInfoMgr>().Init();
			break;
		case eMainMode.DeviceChange:
			goPanel.GetComponent<PanelDeviceChangeMgr>().Init();
			break;
		case eMainMode.EventTower:
			goPanel.GetComponent<PanelEventTowerMgr>().Init();
			break;
        case eMainMode.EventGiantBoss:
            goPanel.GetComponent<PanelEventGiantBossMgr>().Init();
            break;
		case eMainMode.EventNpcShop:
			goPanel.GetComponent<PanelEventShopMgr>().Init();
			break;
		case eMainMode.EventNpcPresent:
			goPanel.GetComponent<PanelEventPresentMgr>().Init();
			break;
		case eMainMode.SummonList:
			goPanel.GetComponent<PanelSummonListMgr>().Init();
			break;
		case eMainMode.Cheat:
			goPanel.GetComponent<PanelCheatMgr>().Init();
			break;
		// Modes without their own case, Room included, end here. The panel's children supply
		// either PanelMainRoomMgr or, failing that, PanelRoomMgr, and the top info bars are
		// reinitialized.
		default:
			// dd 니어 편하게 테스트 하기 위해 메인씬 진입점 처리...
			if ( goPanel.GetComponentInChildren<PanelMainRoomMgr>() != null )
			{
				goPanel.GetComponentInChildren<PanelMainRoomMgr>().Init();
			}
			else
			{
				goPanel.GetComponentInChildren<PanelRoomMgr>().Init();
				P3GlobalDatas.scriptPanelRoomMgr.ChangePartyStage();
			}

			P3GlobalDatas.scriptUIMainTopInfoMgr.Init();
			P3GlobalDatas.scriptUIMainRoomTopInfoMgr.Init();
			break;
		}

		LateProcSceneMode();
	}

	/// <summary>
	/// Common tail of every panel switch: it sets the main menu, room menu and background panels,
	/// the party bar's visibility and locks, the BGM, and the new-flag cleanup for the now current
	/// mode.
	/// </summary>
	void LateProcSceneMode()
	{
		// 메뉴 처리.
		if ( currentMainSceneMode == eMainMode.PVPLeagueReward || currentMainSceneMode == eMainMode.FriendRoom )
			goPanelMainMenu.SetActive( false );
		else
			goPanelMainMenu.SetActive( true );

		// 배경 처리.
		switch ( currentMainSceneMode )
		{
		// Room shows its in-room menu and no background panel. FriendRoom below hides all three.
		// activeSelf checks avoid calling SetActive when the state already matches.
		case eMainMode.Room:
			if ( goPanelMenuInRoom.activeSelf == false )
			{
				goPanelMenuInRoom.SetActive( true );
			}

			if ( goBGPanel1.activeSelf == true )
				goBGPanel1.SetActive( false );

			if ( goBGPanel2.activeSelf == true )
				goBGPanel2.SetActive( false );
			break;
		case eMainMode.FriendRoom:
			if ( goPanelMenuInRoom.activeSelf == true )
			{
				goPanelMenuInRoom.SetActive( false );
			}

			if ( goBGPanel1.activeSelf == true )
				goBGPanel1.SetActive( false );

			if ( goBGPanel2.activeSelf == true )
				goBGPanel2.SetActive( false );
			break;
		// These modes use the second background panel; every mode not listed in this switch uses
		// the first.
		case eMainMode.Assist:
		case eMainMode.BattleReady:
		case eMainMode.Wave:
		case eMainMode.GiantBoss:
		case eMainMode.Castle:
		case eMainMode.CastleAttack:
		case eMainMode.Help:
		case eMainMode.HelpSelectInfo:
		case eMainMode.DeviceChange:
		case eMainMode.HeroDetail:
		case eMainMode.ItemEquip:
		case eMainMode.Skill:
		case eMainMode.Option:
			if ( goPanelMenuInRoom.activeSelf == true )
			{
				goPanelMenuInRoom.SetActive( false );
			}

			if ( goBGPanel1.activeSelf == true )
				goBGPanel1.SetActive( false );

			if ( goBGPanel2.activeSelf == false )
				goBGPanel2.SetActive( true );
			break;
		default:
			if ( goPanelMenuInRoom.activeSelf == true )
			{
				goPanelMenuInRoom.SetActive( false );
			}

			if ( goBGPanel1.activeSelf == false )
				goBGPanel1.SetActive( true );

			if ( goBGPanel2.activeSelf == true )
				goBGPanel2.SetActive( false );
			break;
		}

		// Party bar per mode. SuperBoss, Room and FriendRoom show the party index with everything
		// unlocked; other modes hide the index.
		switch ( currentMainSceneMode )
		{
		// dd 타워 보스 모드... 여기도 파티 설정 있음.
		case eMainMode.SuperBoss:
		case eMainMode.Room:
		case eMainMode.FriendRoom:
			if ( P3GlobalDatas.scriptUIPartyMgr != null )
			{
				P3GlobalDatas.scriptUIPartyMgr.ShowPartyIndex();

				P3GlobalDatas.scriptUIPartyMgr.LockAllPartyInput( false );
				P3GlobalDatas.scriptUIPartyMgr.LockChangeParty( false );
			}
			break;

		// PVP screens keep member input open but lock changing party, which keeps the party 0 that
		// ProcBeforePanelClose chose for PVP.
		case eMainMode.PVP:
		case eMainMode.PVPLeagueReward:
			if ( P3GlobalDatas.scriptUIPartyMgr != null )
			{
				P3GlobalDatas.scriptUIPartyMgr.HidePartyIndex();

				P3GlobalDatas.scriptUIPartyMgr.LockAllPartyInput( false );
				P3GlobalDatas.scriptUIPartyMgr.LockChangeParty( true );
			}
			break;

		case eMainMode.Tower:
			if ( P3GlobalDatas.scriptUIPartyMgr != null )
			{
				P3GlobalDatas.scriptUIPartyMgr.HidePartyIndex();

				P3GlobalDatas.scriptUIPartyMgr.LockAllPartyInput( false );
				P3GlobalDatas.scriptUIPartyMgr.LockChangeParty( false );
			}
			break;

		// Every mode not listed above locks both member input and party changes.
		default:
			if ( P3GlobalDatas.scriptUIPartyMgr != null )
			{
				P3GlobalDatas.scriptUIPartyMgr.HidePartyIndex();

				P3GlobalDatas.scriptUIPartyMgr.LockAllPartyInput( true );
				P3GlobalDatas.scriptUIPartyMgr.LockChangeParty( true );
			}
			break;
		}

		// Called on every switch, so the track follows the current mode, for example Shop music
		// while the shop panel is shown.
		PlayBGM();

		// dd 캐릭터 선택 UI로 전환시에는 보유하고 있지만 확인하지 않는 캐릭터에 new 플래그 보이게 하고. 
		if ( currentMainSceneMode == eMainMode.HeroAndBag )
		{
			_bReadyForDisableCharacterNewFlag = true;
		}
		else if ( currentMainSceneMode == eMainMode.Room && _bReadyForDisableCharacterNewFlag == true )	// 다시 메뉴로 돌아오면 new 플래그 다시 끔.
		{
			P3GameMgr.Instance.DisableAllCharacterNewFlag();
			P3GlobalDatas.UpdateNewCharacterCount();

			_bReadyForDisableCharacterNewFlag = false;
		}
	}

	/// <summary>
	/// Unmutes first, because earlier code such as the startup scenario path stops the music.
	/// </summary>
	public void PlayBGM()
	{
		P3MusicPlayer.Instance.Mute( false );

		switch ( currentMainSceneMode )
		{
		case eMainMode.Shop:
			P3MusicPlayer.Instance.PlayMusic( eP3MusicType.Shop, true );
			break;
		case eMainMode.HeroSummon:
			P3MusicPlayer.Instance.PlayMusic( eP3MusicType.Summon, true );
			break;
		case eMainMode.Room:
		default:
			P3MusicPlayer.Instance.PlayMusic( eP3MusicType.Main, true );
			break;
		}
	}
	#endregion

	public void OpenCheatMenu()
	{
		ProcMenuButton( eMainMode.Cheat );
	}

	/// <summary>
	/// True when the current panel was reached directly, that is, no back history exists.
	/// </summary>
	public bool IsFirstPanel()
	{
		if ( _stackMainModes.Count == 0 )
		{
			return true;
		}

		return false;
	}
	#region 서버 패킷 관련 함수.
	
	/// <summary>
	/// On a server session the counters refresh in RES_NEW_EVENT_COUNT, which calls
	/// RequestNewEventCountComplete; offline they refresh at once from local data.
	/// </summary>
	public void RequestNewEventCount()
	{
		if(P3GlobalDatas.bUseServer)
			_networkMgr.controller.ReqNewEventCount();
		else
			RequestNewEventCountComplete();
	}

	void RequestNewEventCountComplete()
	{
		P3GlobalDatas.UpdateLetter();
		P3GlobalDatas.UpdateFriendEventCount();
	}
	
	public void RequestGiantBossInfo()
	{
		if(P3GlobalDatas.bUseServer)
			_networkMgr.controller.ReqGiantBossInfo();
	}

    public void RequestWaveInfo()
    {
        if (P3GlobalDatas.bUseServer)
            _networkMgr.controller.ReqAbyssDungeonInfo();
    }

	/// <summary>
	/// Offline there is no login event list, so startup completion is triggered immediately. On a
	/// server session RES_LOGIN_EVENT_LIST continues.
	/// </summary>
	public void ReqLoginEventLst()
	{
		if(P3GlobalDatas.bUseServer)
			_networkMgr.controller.ReqLoginEventList();
		else
			P3GlobalDatas.scriptMainSceneMgr.AttendanceComplte();
	}

	public void ReqEventList()
	{
		if(P3GlobalDatas.bUseServer)
			_networkMgr.controller.ReqEventList();
	}
	
	public void ReqDevilCastleInfo()
	{
		if(P3GlobalDatas.bUseServer)
		{
			// The devil castle info is requested only on a server session and only once
			// aClearedMaxFloor[1] is 25 or more.
			int floor = (int)P3GameMgr.Instance.aClearedMaxFloor[1];
			if( floor >= 25 )
				_networkMgr.controller.ReqDevilCastleInfo();
		}
	}
	#endregion

	void OnClicked_TestUserExpUp()
	{
		Debug.Log( "OnClicked_TestUserExpUp" );

		// Adds one tenth of the exp needed for the next level and then runs the level-up check.
		// Example: with 500 required, each click adds 50, so ten clicks from 0 exp reach the
		// threshold.
		P3GameMgr.Instance.account.AddUserExp( P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup / 10 );
		P3GlobalEventMgr.Instance.CheckUserLevelUp( null, null );
		P3GlobalDatas.UpdateUserLevelAndExp();
	}

	void OnClicked_UserExpLevelUpClose()
	{
		_SMMgr.CloseMessage();
	}

	#region 패키지 상품.

	public bool TryOpenStarterPackage( GameObject targetObject, string targetFuncClose )
	{
		return false;
	}

	/// <summary>
	/// Creates the starter package popup under the main menu. Its local y is the menu's own local y
	/// negated, so within the menu's parent it lands at y 0 when the menu is unscaled.
	/// </summary>
	public void OpenStarterPackage( GameObject targetObject = null, string targetFuncClose = null )
	{
		_goStarterPackage = Util.AddPrefabsObject( "UI/prefShopStarterPackage", goPanelMainMenu.transform );
		_goStarterPackage.name = "PanelStarterPackage";
		_goStarterPackage.transform.localPosition = new Vector3( 0f, goPanelMainMenu.transform.localPosition.y * -1f, -100f );
		// The target and callback name go to the popup, which continues the startup popup chain on
		// close when they are set.
		_goStarterPackage.GetComponent<UIShopStarterPackageMgr>().Init( targetObject, targetFuncClose );
	}

	public bool TryOpenFixedCharge( GameObject targetObject, string targetFuncClose )
	{
		return false;
	}

	public void OpenFixedCharge( GameObject targetObject = null, string targetFuncClose = null )
	{
		_goFixedPackage = Util.AddPrefabsObject( "UI/prefShopFixedCharge", goPanelMainMenu.transform );
		_goFixedPackage.name = "PanelFixedCharge";
		_goFixedPackage.transform.localPosition = new Vector3( 0f, goPanelMainMenu.transform.localPosition.y * -1f, -100f );
		_goFixedPackage.GetComponent<UIShopFixedChargeMgr>().Init( targetObject, targetFuncClose );
	}
	#endregion

	/// <summary>
	/// Help entry 2 also fetches the user's cash info. Its response in RecvEvent stores ChargedCash
	/// and FreeCash.
	/// </summary>
	public void OnClicked_SelectHelpInfo( int helpIndex )
	{
		if ( helpIndex == 2 )
		{
			_networkMgr.controller.ReqUserCashInfo();
		}

		// The content is set before the switch, so the panel's Init in ProcNextPanel works with
		// the selected entry.
		aGoPanels[(int)eMainMode.HelpSelectInfo].GetComponent<PanelHelpSelectInfoMgr>().UpdateHelpInfo( helpIndex );
		OnClicked_SubMenuButton_HelpSelectInfo();
	}

	#region 영웅 정보 팝업.

	/// <summary>
	/// Ignores cards without a character. The card is stored so it can be reset when the popup's
	/// close button calls OnClicked_HeroInfoClose by name.
	/// </summary>
	void OnHeroIconLongPress( UIHeroCard01Mgr longPressedHeroCardMgr )
	{
		if ( longPressedHeroCardMgr == null || longPressedHeroCardMgr.GetCharacter() == null )
		{
			return;
		}

		_longPressedHeroCardMgr = longPressedHeroCardMgr;
		SystemMsgMgr.Instance.ShowHeroInfo( longPressedHeroCardMgr.GetCharacter(), gameObject, "OnClicked_HeroInfoClose" );
	}

	void HeroInfoOpenComplete()
	{
	}

	void OnClicked_HeroInfoClose()
	{
		SystemMsgMgr.Instance.HideHeroInfo();
		HeroInfoCloseComplete();
	}

	/// <summary>
	/// Expects the card stored by OnHeroIconLongPress; the reference is dropped afterwards so it is
	/// not reset twice.
	/// </summary>
	void HeroInfoCloseComplete()
	{
		_longPressedHeroCardMgr.LongPressedClose();
		_longPressedHeroCardMgr = null;
	}
	#endregion

	#region 패킷 리시빙.

	/// <summary>
	/// Each response's payload is under ParameterCode.Data and its message type under
	/// ParameterCode.OperationCode. One stream wraps the payload, and the matching case
	/// deserializes its own message type from it.
	/// </summary>
	public void RecvEvent(ExitGames.Client.Photon.OperationResponse response)
	{
		byte[] body = (byte[])response.Parameters[(byte)ParameterCode.Data];
		MemoryStream stream = new MemoryStream(body);

		switch ( (int)response.Parameters[(byte)ParameterCode.OperationCode] )
		{
		case (int)OperationCode.RES_SELECT_PARTY:
		{
				var p = P3ProtoBufSerializer.Deserialize<ResSelectParty>(stream);

				Debug.Log( "RES_SELECT_PARTY result =[" + p.result + "]" );

				if ( p.result == dralelor.ResSelectParty.ResultCode.SUCCESS )
				{
					Debug.Log( "NRecv ResSelectParty. party_no : " + p.party_no );

					// The server's party is applied locally only when it differs from the current
					// index and the lobby is in Room; ChangePartyComplete runs in both cases.
					if ( P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex != (int)p.party_no && currentMainSceneMode == eMainMode.Room )
						P3GameMgr.Instance.partyListMgr.SetCurrentParty( (int)p.party_no );

					ChangePartyComplete();
				}
				// 에러 처리
				else
				{
					// Only ERROR_UNKNOWN has a detail text, so any other failure code shows the
					// title with an empty detail.
					string sErrorMsg = string.Empty;

					switch ( p.result )
					{
					case ResSelectParty.ResultCode.ERROR_UNKNOWN:
						sErrorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					}

					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("현재 파티 변경 실패"), sErrorMsg );
				}
			}
			break;

		case (int)OperationCode.RES_ATTENDANCE_LIST:
		{
				var p = P3ProtoBufSerializer.Deserialize<ResAttendanceList>(stream);

				Debug.Log( "RES_ATTENDANCE_LIST result =[" + p.result + "]" );

				if ( p.result == dralelor.ResAttendanceList.ResultCode.SUCCESS )
				{
				    // Marks attendance as checked for the session and rebuilds the log dictionary
				    // from scratch, keyed by day. On a duplicate day the first entry is kept and
				    // the repeat is only logged.
				    P3GlobalDatas.bIsCheckAttendance = true;

				    P3GlobalDatas.attendanceDay = p.attendance_count;
                    P3GameMgr.Instance.iDailySpendDP = p.daily_spend_dp;
                    P3GameMgr.Instance.dicAttendanceLog.Clear();

                    foreach ( dralelor.AttendanceLogSimple log in p.logs )
                    {
                        if ( P3GameMgr.Instance.dicAttendanceLog.ContainsKey( log.day ) == true )
                        {
                            Debug.Log( "RES_ATTENDANCE_LIST. logs has dup day : " + log.day );
                        }
                        else
                        {
                            P3GameMgr.Instance.dicAttendanceLog.Add( log.day, log );
                        }
                    }

					// A reward received just now flags the first attendance, which opens the web
					// view in Start_Complete, and starts the package popup chain that ends at the
					// attendance panel. It also resets today's give-up count.
					if ( p.is_receive_reward == true )
					{
						P3GameMgr.Instance.bFirstAttendance = p.is_receive_reward;
						Start_CheckShowStarterPackage();
						P3TutorialMgr.ResetGiveupCountOnToday();
						PanelBorderMgr.Instance.LoadingComplete();
					}
					else
					{
						// Reward already received: nothing is shown, and startup is finished if it
						// is still pending.
						P3GlobalDatas.bIsEventFirst = true;
						Debug.Log( "출석 보상 : 이미 받은 보상" );

						if ( bStartComplete == false )
						{
							AttendanceComplte();
						}
					}

					P3GlobalDatas.UpdateAttendanceInfo();
				}
			}
			break;

		case (int)OperationCode.RES_LOGIN_EVENT_LIST:
		{
				var p = P3ProtoBufSerializer.Deserialize<ResLoginEventList>(stream);

				Debug.Log( "RES_LOGIN_EVENT_LIST result =[" + p.result + "]" );

				if ( p.result == dralelor.ResLoginEventList.ResultCode.SUCCESS )
				{
					// Fills the event attendance panel and opens it. SetItemList's result is
					// stored as bIsEventFirst after the panel opens.
					GameObject goEvent = aGoPanels[(int)eMainMode.EventAttendance];
					if ( goEvent != null )
					{
						PanelEventAttendanceMgr pMgr = goEvent.GetComponent<PanelEventAttendanceMgr>();

						pMgr.SetInfo( p.title, p.title_image, p.backgroud_image );
						P3GlobalDatas.bIsEventAttendance = true;

						bool eventOpen = pMgr.SetItemList( p.list );

						OnClicked_MenuButton_EventAttendance();
						P3GlobalDatas.bIsEventFirst = eventOpen;
					}
					else
					{
						// Without the panel, or when the request fails below, startup still
						// completes so the scene does not wait on this response.
						P3GlobalDatas.scriptMainSceneMgr.AttendanceComplte();
					}

					P3TutorialMgr.ResetGiveupCountOnToday();
				}
				else
				{
					P3GlobalDatas.scriptMainSceneMgr.AttendanceComplte();
				}
			}
			break;

		case (int)OperationCode.RES_DUNGEON_RESTORE_MAP:
		{
				var p = P3ProtoBufSerializer.Deserialize<ResDungeonRestoreMap>(stream);
				Debug.Log( "RES_DUNGEON_RESTORE_MAP result =[" + p.result + "]" );

				if ( p.result == dralelor.ResDungeonRestoreMap.ResultCode.SUCCESS )
				{
					// A dungeon run to restore sets the tower type, looks up the dungeon row by
					// restore_floor as the table key, and leaves for DungeonTacticsScene.
					if ( p.is_restore_map == true )
					{
						P3GlobalDatas.currTowerType = p.restore_tower_type;

						P3TIDungeon tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData( eTableType.Dungeon, p.restore_floor );

						P3GlobalDatas.UpdateDungeonInfo( tiDungeon );

						PanelBorderMgr.Instance.ChangeScene( "DungeonTacticsScene" );
					}
				}
			}
			break;

		case (int)OperationCode.RES_NEW_EVENT_COUNT:
		{
				var pp = P3ProtoBufSerializer.Deserialize<ResNewEventCount>(stream);

				Debug.Log( "RES_NEW_EVENT_COUNT result =[" + pp.result + "]" );

				if ( pp.result == ResNewEventCount.ResultCode.SUCCESS )
				{
					Debug.Log( string.Format( "NRecv ResNewEventCount. post_count : {0}, add_friend_count : {1}", pp.post_count, pp.add_friend_count ) );

					// The server counts are narrowed to int before being stored, and
					// RequestNewEventCountComplete then refreshes the letter and friend
					// indicators.
					P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount = (int)pp.post_count;
					P3GameMgr.Instance.friendListMgr.iNewFriendEventCount = (int)pp.add_friend_count;

					RequestNewEventCountComplete();
				}
				else
				{
					string sErrorMsg = string.Empty;

					switch ( pp.result )
					{
					case ResNewEventCount.ResultCode.ERROR_UNKNOWN:
						sErrorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResNewEventCount.ResultCode.ERROR_TABLE_INFO:
						sErrorMsg = Util.NSL("테이블 데이터 오류입니다.");
						break;
					}

					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("새로운 이벤트 개수 요청 실패"), sErrorMsg );
				}
			}
			break;

		// Giant boss and abyss responses go to their managers unchanged; this handler does not
		// check their result codes.
		case (int)OperationCode.RES_GIANT_BOSS_INFO:
			P3GameMgr.Instance.gaintBossMgr.NProc_SetGiantBossInfo( P3ProtoBufSerializer.Deserialize<ResGiantBossInfo>(stream) );
			break;

		case (int)OperationCode.RES_ABYSS_DUNGEON_INFO:
			P3GameMgr.Instance.waveDungeonMgr.NProc_SetWaveInfo( P3ProtoBufSerializer.Deserialize<ResAbyssDungeonInfo>(stream).info );
			break;

		case (int)OperationCode.RES_EVENT_LIST:
		{
				var p = P3ProtoBufSerializer.Deserialize<ResEventList>(stream);

				Debug.Log( "RES_EVENT_LIST result =[" + p.result + "]" );

				if ( p.result == dralelor.ResEventList.ResultCode.SUCCESS )
				{
                    if( p.event_notice != null )
                    {
						// Keeps an event already chosen as current: the notice's event SN is taken
						// only while _currNoticeEvent is 0.
						if( (long)P3GlobalDatas._currNoticeEvent == 0 )
							P3GlobalDatas._currNoticeEvent = (int)p.event_notice.event_sn;
						// During a tutorial or nickname entry the notice data is loaded but kept
						// hidden.
						if ( PanelTutorialMgr.isRunning == true || PanelTutorialMgr.currTutorialType == eTutorialType.InputUserNickName )
						{
							scriptUIEventNotice.InitData(p.event_notice);
							scriptUIEventNotice.gameObject.SetActive(false);
						}
						else if ( P3GlobalDatas._bTodayShowedNotice == false )
						{
							// Otherwise the notice shows once per session flag. With the one-day
							// option on, it also needs IsShowEventNotice to be true, and shown
							// notices set _bTodayShowedNotice so later event lists do not show it
							// again.
							if( P3GameMgr.Instance.bEventNoticeOneDay == true )
							{
								if( P3GameMgr.Instance.IsShowEventNotice() )
								{
									scriptUIEventNotice.gameObject.SetActive(true);
									scriptUIEventNotice.Init(p.event_notice);
									P3GlobalDatas._bTodayShowedNotice = true;
								}
								else
								{
									scriptUIEventNotice.gameObject.SetActive(false);
								}
							}
							else
							{
								scriptUIEventNotice.gameObject.SetActive(true);
								scriptUIEventNotice.Init(p.event_notice);
								P3GlobalDatas._bTodayShowedNotice = true;
							}
						}
					}
					else
					{
						scriptUIEventNotice.gameObject.SetActive(false);
					}

					// The event list and both event UIs are updated whether or not a notice came
					// with it.
					P3GameMgr.Instance.eventDungeonMgr.SetEventInfo( p.event_list );
					scriptUIEventMgr.Init( p );
					scriptUIEventUseMgr.Init( p );
				}
				else
                {
                    // Failures of this request show an error message only in the editor; in a
                    // player build they are silently ignored.
                    if ( Application.isEditor == true )
                    {
                        string sErrorMsg = string.Empty;

                        switch ( p.result )
                        {
                            case ResEventList.ResultCode.ERROR_UNKNOWN:
                                sErrorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                                break;
                            case ResEventList.ResultCode.ERROR_TABLE_INFO:
                                sErrorMsg = Util.NSL("테이블 데이터 오류입니다.");
                                break;
                        }
                        
                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("이벤트 리스트 요청 실패"), sErrorMsg );
                    }
				}
			}
			break;

		case (int)OperationCode.RES_USER_CASH_INFO:
			{
				var p = P3ProtoBufSerializer.Deserialize<ResUserCashInfo>( stream );
				Debug.Log( "RES_USER_CASH_INFO result =[" + p.result + "]" );

				// The networking counter is lowered before the result check, so success and
				// failure both release it.
				PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
				if ( p.result == ResUserCashInfo.ResultCode.SUCCESS )
				{
					P3GlobalDatas.ChargedCash = p.charged_cash;
					P3GlobalDatas.FreeCash = p.free_cash;
				}
				else
				{
					if ( Application.isEditor == true )
					{
						string sErrorMsg = string.Empty;

						switch ( p.result )
						{
						case ResUserCashInfo.ResultCode.ERROR_UNKNOWN:
							sErrorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
							break;

						case ResUserCashInfo.ResultCode.ERROR_TABLE_INFO:
							sErrorMsg = Util.NSL("테이블 데이터 오류입니다.");
							break;
						}

						P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("캐시 정보 실패"), sErrorMsg );
					}
				}
			}
			break;

		case (int)OperationCode.RES_EVENT_USER_INFO:
			{
				var p = P3ProtoBufSerializer.Deserialize<ResEventUserInfo>( stream );

				Debug.Log( "RES_EVENT_USER_INFO result =[" + p.result + "]" );

				if ( p.result == ResEventUserInfo.ResultCode.SUCCESS )
				{
					// Copies the server's event user state into the event managers: giant boss
					// values, points, and the cleared floor, which also becomes the last played
					// floor.
					P3GameMgr.Instance.eventDungeonMgr.SetEventGiantBoss( P3GlobalDatas._currNoticeEvent, p.event_user.giant_boss_index, p.event_user.giant_boss_hp1, p.event_user.giant_boss_hp2, p.event_user.giant_boss_hp3, p.event_user.giant_boss_level, p.event_user.giant_boss_expire_time );
					P3GameMgr.Instance.eventgiantBossMgr.NProc_SetGiantBossEvent( p.event_user );

					P3GameMgr.Instance.eventDungeonMgr.SetEventUser( p.event_user );
					P3GameMgr.Instance.eventDungeonMgr.SetEventPT( P3GlobalDatas._currNoticeEvent, p.event_user.pt );

					P3GameMgr.Instance.eventDungeonMgr.SetEventCleardMaxFloor( p.event_user.max_floor );
					P3GameMgr.Instance.eventDungeonMgr.SetLastPlayedFloor( p.event_user.max_floor );

					// Before the prologue is seen, its scenario plays and opens the event tower by
					// name when it ends. If it cannot play, the tower opens at once.
					if ( p.event_user.prologue == false )
					{ // 이벤트 시나리오 진행
						string scenarioType = P3GameMgr.Instance.eventDungeonMgr.GetEventProlougeSenario();
						if ( P3AdvEngineMgr.Instance.PlayScenario( scenarioType, gameObject, "OnClicked_MenuButton_Eventtower" ) == false )
						{
							OnClicked_MenuButton_Eventtower();
						}
					}
					else
					{ // 본게임으로 진입
						OnClicked_MenuButton_Eventtower();
					}
				}
				else
				{
					if ( Application.isEditor == true )
					{
						string sErrorMsg = string.Empty;

						switch ( p.result )
						{
						case ResEventUserInfo.ResultCode.ERROR_UNKNOWN:
							sErrorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
							break;

						case ResEventUserInfo.ResultCode.ERROR_TABLE_INFO:
							sErrorMsg = Util.NSL("테이블 데이터 오류입니다.");
							break;

						case ResEventUserInfo.ResultCode.NO_EVENT_INFO:
							sErrorMsg = Util.NSL("이벤트 정보를 찾을 수 없습니다.");
							break;
						}

						P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("이벤트 유저 정보 실패"), sErrorMsg );
					}
				}
			}
			break;
		default:
			// Operation codes without a case here are only logged.
			Debug.Log( "Error : Unknown Protocol[" + (int)response.Parameters[(byte)ParameterCode.OperationCode] + "]" );
			break;
		}
	}
	#endregion
}
