/*
 * Shows the tower map panel. For the selected tower tab it builds a scrollable row of area pages
 * and a list of floor entries from the dungeon table, and sends floor clicks on to battle
 * preparation. Init loads floor data, either from the server through a chain of
 * RES_DUNGEON_FLOOR_LIST replies or locally, then ReceivedFloorInfo picks the tab and starts
 * CoProcess. CoProcess applies deferred scrolling and plays the entry animation. It then runs
 * pending pop-ups one at a time, each held by a _bWaitUntil flag that a button callback or server
 * reply clears. Pooled view lists keep slot 0 null so list positions match 1-based indices.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Assets.Handlers;

public class PanelTower2Mgr : MonoBehaviour
{
	public GameObject goButtonClose;
	/// <summary>
	/// Animates floor objects in and out of view. Init prepares it with OnEnterReady, and
	/// PanelMoveEnter and PanelMoveExit refill its move list with up to five floor objects before
	/// each move.
	/// </summary>
	public UIEnterExitMgr scriptEnterExitMgr;
	
	/// <summary>
	/// Tab widgets are indexed by the eTowerType value. UpdateTabButtons walks indices from
	/// eTowerType.Normal up to 16 and skips null entries, but it shows or hides the buttons at
	/// indices 2, 6 and 7 without a null check.
	/// </summary>
	public UIButton[] aButtonTabs = new UIButton[ 16 ];
	public UILabel[] aLabelTabs = new UILabel[ 16 ];
	/// <summary>
	/// New badge per tab, shown while P3GlobalDatas.aNewOpenFloorEventCount at the same index is
	/// above zero.
	/// </summary>
	public GameObject[] aGoNewOnTab = new GameObject[ 16 ];

	public GameObject goAreaIndexRoot;
	/// <summary>
	/// Template for the page indicator dots. GetAreaIndexSprite uses it as dot 1 and clones it for
	/// later areas under the same parent.
	/// </summary>
	public GameObject goAreaIndex01;

	public GameObject goAreaNameRoot;
	public UILabel labelAreaName;

	public GameObject goAreaRoot;
	public UIScrollView scriptScrollViewArea;
	public UIGrid scriptGridArea;
	/// <summary>
	/// Template area page. It becomes slot 1 of _listAreaObj, and every later area is a clone
	/// placed under the same parent.
	/// </summary>
	public GameObject goAreaObj001;

	public GameObject goFloorRoot;
	public UIScrollView scriptScrollViewPanelFloor;
	public UITable scriptUITableFloor;
	/// <summary>
	/// Template floor entry. It becomes slot 1 of _listFloorObj, and later entries are clones under
	/// the same parent.
	/// </summary>
	public GameObject goFloorObj001;

	/// <summary>
	/// Hidden in Awake and scaled away by OnClicked_NewSuperBossClose before being deactivated.
	/// </summary>
	public GameObject goPanelNewSuperBoss;
	public UISuperBossListObjMgr scriptUISuperBossListObjMgr;

	/// <summary>
	/// Its UINewAreaOpenMgr is initialised with this object and "ShowNextArea" as the callback that
	/// ends the new-area wait.
	/// </summary>
	public GameObject goPanelNewAreaOpen;

	/// <summary>
	/// Shown or hidden by UpdateBattleSimulationGameObject; the widgets below it are redrawn by
	/// UpdateBattleSimulationInfo.
	/// </summary>
	public GameObject goBattleSimulation;
	public UIButton buttonBattleSimulation;
	public UILabel labelbuttonBattleSimulationName;
	public UISprite spriteButtonSimulation01Check;
	public UISprite spriteButtonSimulation02Check;
	public UILabel labelBattleSimulation01;
	public UILabel labelBattleSimulation02;
	public UILabel labelBattleSimulationKey01;
	public UILabel labelBattleSimulationKey02;
	/// <summary>
	/// Result panel for a simulation run; it is activated and initialised with the reply when
	/// RES_SIMULATION succeeds.
	/// </summary>
	public UIBattleSimulationMgr scriptUIBattleSimulationMgr;

	private P3NetworkMgr _networkMgr;
	private SystemMsgMgr _SMMgr;
	private bool _bIniting = false;
	/// <summary>
	/// Tab whose data is on screen. ReceivedFloorInfo sets it to _None so that ProcTabButton never
	/// finds it equal to the requested tab and always rebuilds.
	/// </summary>
	private eTowerType _currTowerType = eTowerType._None;

	/// <summary>
	/// Per tower type, the selected area page, starting at 1. Week, Elite and Element always use
	/// area 1.
	/// </summary>
	private int[] _aCurrentTowerAreaIndex = new int[ 16 ];
	/// <summary>
	/// Per tower type, the dungeon table index of the last selected floor. A value of 0 means none,
	/// which makes UpdateCurrentShowAreaAndFloorIndex fall back to the last played floor.
	/// </summary>
	private int[] _aCurrentTowerFloorTableIndex = new int[ 16 ];
	/// <summary>
	/// Dungeon table index of the floor UpdateFloorScroll brings into view. ProcNewAreaOpen also
	/// compares it with iOpenNormalFloorMax.
	/// </summary>
	private int _iCurrentShowFloorTableIndex = 1;
	/// <summary>
	/// Number of pooled floor objects used by the current rebuild, which is also the list index of
	/// the last one. UpdateFloorInfos resets it to 0, and GetNextFloorListObj increments it before
	/// each use.
	/// </summary>
	private int _iFloorObjCount = 0;

	/// <summary>
	/// Bounds of the current area or week, recomputed by UpdateMinMaxFloorIndexInArea. The first
	/// pair holds dungeon table indices and the second pair holds floor numbers. If no row matches,
	/// they keep these sentinels, so UpdateFloorScroll's range test fails and the list scrolls to
	/// the top.
	/// </summary>
	private int _iMinFloorTableIndexInArea = int.MaxValue;
	private int _iMaxFloorTableIndexInArea = int.MinValue;
	private int _iMinFloorInArea = int.MaxValue;
	private int _iMaxFloorInArea = int.MinValue;

	/// <summary>
	/// Pools reused across rebuilds. Entries past the used count are deactivated rather than
	/// destroyed, and slot 0 of each holds null.
	/// </summary>
	private List<UISprite> _listSpriteAreaIndex = new List<UISprite>();
	private List<GameObject> _listAreaObj = new List<GameObject>();
	private List<GameObject> _listFloorObj = new List<GameObject>();
	/// <summary>
	/// Boss offered by UpdateSuperboss and entered from OnClicked_NewSuperBossOk.
	/// </summary>
	private P3SuperBoss _newSuperBoss;

	/// <summary>
	/// Set by UpdateAreaInfos and UpdateFloorInfos, so that CoProcess centres the area row and
	/// positions the floor list after its frame waits rather than in the same frame.
	/// </summary>
	private bool _bUpdateAreaScrollInCoroution = false;
	private bool _bUpdateFloorScrollInCoroution = false;
	/// <summary>
	/// Asks CoProcess to play the entry animation with the two arguments stored beside it.
	/// _bFromRight_PanelMoveEnter also gates the three reward pop-ups in CoProcess.
	/// </summary>
	private bool _bRunPanelMoveEnter = false;
	private bool _bFirst_PanelMoveEnter = false;
	private bool _bFromRight_PanelMoveEnter = false;
	private bool _bWaitUntilPanelMoveEnterComplete = false;
	/// <summary>
	/// Each _bWaitUntil flag keeps CoProcess in a yield loop until a callback, rebuild or server
	/// reply sets it back to false.
	/// </summary>
	private bool _bWaitUntilNewCompleteMission = false;
	private bool _bWaitUntilNewChapterOpen = false;
	private bool _bWaitUntilSuperBossMessage = false;
	private bool _bWaitUntilFloorOpenView = false;
	private bool _bWaitUntilClearFloorMsg = false;
	private bool _bWaitUntilClearChapterMissionMsg = false;
	private bool _bWaitUntilClearChapterMsg = false;
	private bool _bWaitUntilMaxClearShowHelperMintMsg = false;
	private bool _bWaitUntilMaxClearOpen = false;
	/// <summary>
	/// While true, OnChangeArea ignores centring events. Init sets it, CoNewAreaOpen sets it while
	/// the new-area panel starts, and the end of CoProcess clears it.
	/// </summary>
	private bool _bBlockOnChangeAreaProcess = false;
	/// <summary>
	/// Targets saved by UpdateAreaInfos and UpdateFloorInfos for CoProcess to click or animate.
	/// Each is only read while its matching wait flag is set.
	/// </summary>
	private UIMapAreaMgr _mapAreaMgrForClearChapterMission;
	private UIMapFloorMgr _mapFloorMgrForClearFloor;
	private UIMapFloorMgr _mapFloorMgrForClearChapter;
	private UIMapFloorMgr _mapFloorMgrForFloorOpenView;
	/// <summary>
	/// Reward being claimed between its pop-up and the Ok or Cancel callback. The Ok handlers
	/// return early when it is null.
	/// </summary>
	private P3Quest _currentSelectedQuest;
	private P3Achievement _currentSelectedAchievement;
	//--------------------------------------------------------------------------------
	void Awake()
	{
		// Singletons are cached once. OnEnable and OnDisable use _networkMgr to register
		// RecvEvent, and the area grid's UICenterOnChild is wired so that centring on a page, by
		// drag or by code, reaches OnChangeArea.
		_networkMgr				= P3NetworkMgr.Instance;
		_SMMgr					= SystemMsgMgr.Instance.Init();

		//--------------------------------------------------------------------------------
		if( goPanelNewSuperBoss.activeSelf )
		{
			// Pop-up panels start hidden; the flows below turn them on when needed.
			goPanelNewSuperBoss.SetActive(false);
		}

		//--------------------------------------------------------------------------------
		if( goPanelNewAreaOpen.activeSelf )
		{
			goPanelNewAreaOpen.SetActive(false);
		}

		//--------------------------------------------------------------------------------
		if( scriptUIBattleSimulationMgr.gameObject.activeSelf )
		{
			scriptUIBattleSimulationMgr.gameObject.SetActive(false);
		}

		//--------------------------------------------------------------------------------
		scriptGridArea.gameObject.GetComponent<UICenterOnChild>().onCenter = OnChangeArea;
	}
	//--------------------------------------------------------------------------------
	void OnEnable()
	{
		// Tower replies for eNetworkObjectType.MainScene_Tower are routed to RecvEvent while
		// enabled, and OnDisable removes the handler by passing null.
		if( _networkMgr != null )
		{
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Tower, RecvEvent );
		}

		// Publishes this panel globally while enabled, so other code can reach it through
		// P3GlobalDatas.scriptPanelTowerMgr.
		if( P3GlobalDatas.scriptPanelTowerMgr != this )
		{
			P3GlobalDatas.scriptPanelTowerMgr = this;
		}
	}
	//--------------------------------------------------------------------------------
	void OnDisable()
	{
		if( _networkMgr != null )
		{
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Tower, null );
		}

		// Clears the global only while it still points here, so a different panel registered
		// meanwhile stays set.
		if( P3GlobalDatas.scriptPanelTowerMgr == this )
		{
			P3GlobalDatas.scriptPanelTowerMgr = null;
		}

		// UpdateCurrentShowAreaAndFloorIndex gives search floor indices priority over the
		// remembered floor, so the search info is cleared on leaving.
		P3GlobalDatas.ClearSearchFloorInfo();
	}
	//--------------------------------------------------------------------------------
	public eTowerType GetCurrentTabTowerType()
	{
		return _currTowerType;
	}
	//--------------------------------------------------------------------------------
	public GameObject GetFloorObj( int iFloor )
	{
		// Slot 0 is the null placeholder, so valid indices run from 1 to Count - 1, and anything
		// else returns null. A pooled entry past the current count can still be returned even
		// though it is inactive.
		if( iFloor <= 0 || iFloor >= _listFloorObj.Count )
		{
			return null;
		}
		return _listFloorObj[ iFloor ];
	}
	//--------------------------------------------------------------------------------
	IEnumerator CoProcess()
	{
		// Only one instance runs at a time, because every caller stops it by name before starting
		// it. Input stays blocked for the whole sequence and is released only while a pop-up waits
		// for the player, and at the end.
		PanelBorderMgr.Instance.BlockInput(true);
		// Waits for the end of two frames before acting, after the caller's Reposition and flag
		// changes made earlier in the frame.
		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		//=====================================
		if( P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ] >= P3GameMgr.Instance.iOpenNormalFloorMax &&
			_currTowerType == eTowerType.Normal && P3GlobalDatas.bOpenNextFloor )
		{
			// Every normal floor up to iOpenNormalFloorMax is cleared and a next-floor open was
			// requested, so the new-area panel runs in max-clear mode. That mode makes
			// CoNewAreaOpen queue the helper message, and _bWaitUntilNewChapterOpen holds this
			// sequence until ShowNextArea. Clearing the global request makes this fire only once.
			_bWaitUntilMaxClearOpen				= true;
			_bWaitUntilNewChapterOpen			= true;
			PanelBorderMgr.Instance.BlockInput(true);
			SystemMsgMgr.Instance.CloseMessage();
			P3GlobalDatas.bOpenNextFloor = false;
			StartCoroutine("CoNewAreaOpen");
		}

		// In the first scenario tutorial the area 1 panel is forced open. bOpenNextFloor and
		// iOpenNextArea are set only around UINewAreaOpenMgr.Init and are restored to false and 0
		// right after.
		if( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.Scenario1_Clear )
		{
			P3GlobalDatas.bOpenNextFloor = true;
			P3GlobalDatas.iOpenNextArea = 1;
			if( !(goPanelNewAreaOpen.activeSelf) )
			{
				goPanelNewAreaOpen.SetActive(true);
			}
			goPanelNewAreaOpen.GetComponent<UINewAreaOpenMgr>().Init(
				1,
				gameObject,
				"ShowNextArea",
				false
			);
			P3GlobalDatas.bOpenNextFloor = false;
			P3GlobalDatas.iOpenNextArea = 0;
		}

		//=====================================
		if( _bUpdateAreaScrollInCoroution )
		{
			// Deferred scroll work. Each flag is cleared before the call, so a rebuild during the
			// call can set it again for the next run.
			PanelBorderMgr.Instance.BlockInput(true);
			_bUpdateAreaScrollInCoroution = false;
			UpdateAreaScroll();
		}
		if( _bUpdateFloorScrollInCoroution )
		{
			PanelBorderMgr.Instance.BlockInput(true);
			_bUpdateFloorScrollInCoroution = false;
			UpdateFloorScroll();
		}

		// The wait flag is set before PanelMoveEnter, so PanelMoveEnterComplete can clear it even
		// if the animation callback fires at once.
		if( _bRunPanelMoveEnter )
		{
			_bRunPanelMoveEnter = false;
			_bWaitUntilPanelMoveEnterComplete = true;
			PanelMoveEnter( _bFirst_PanelMoveEnter, _bFromRight_PanelMoveEnter );
		}
		//--------------------------------------------------------------------------------
		while( _bWaitUntilPanelMoveEnterComplete )
		{
			PanelBorderMgr.Instance.BlockInput(true);
			yield return null;
		}

		//--------------------------------------------------------------------------------
		// 특정 미션을 클리어 했는지 체크 후 보상 받으러 가기 실항
		while( _bWaitUntilNewCompleteMission )
		{
			// Held by SetWaitUntilNewCompleteMission(true) from outside. MissionRewardComplete and
			// OnClicked_MissionRewardCancel release it.
			PanelBorderMgr.Instance.BlockInput(true);
			yield return null;
		}

		//=====================================
		if( _bWaitUntilFloorOpenView )
		{
			// First view of a newly unlocked Elite, Week or Element floor, flagged by
			// UpdateFloorInfos. It plays an effect on the floor's enter button, records the floor
			// as seen, tells the server when online, and turns the enter button back on after
			// UpdateFloorInfos turned it off.
			PanelBorderMgr.Instance.BlockInput(true);

			GameObject openViewObj = MemoryPool.instance.AddObject( "fx_new/ui_stat_pop", _mapFloorMgrForFloorOpenView.buttonEnter.transform );
			openViewObj.transform.localPosition = new Vector3( openViewObj.transform.localPosition.x, openViewObj.transform.localPosition.y, openViewObj.transform.localPosition.z - 100f);
			
			// The seen mark for this tower takes the Normal cleared maximum. UpdateFloorInfos
			// needs parents_index above this mark and at or below that maximum, so after this
			// assignment no floor qualifies until more normal floors are cleared.
			P3GameMgr.Instance.aTowerFloorOpenView[ (int) _currTowerType ] = P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ];
			if( P3GlobalDatas.bUseServer )
			{
				_networkMgr.controller.ReqDungeonFloorOpenView( (dralelor.eTowerType)_currTowerType, P3GameMgr.Instance.aTowerFloorOpenView[ (int) _currTowerType ] );
			}
			_mapFloorMgrForFloorOpenView.UpdateEnterButtonInfo(true);
			UpdateTabButtons();
			yield return new WaitForSeconds(1f);

			// Outside tutorials the player must dismiss an announcement. Input is released for
			// that and blocked again once OnClicked_FloorOpenViewMsgClose clears the flag.
			if( !PanelTutorialMgr.isRunning )
			{
				string openMessage = null;
				switch( _currTowerType )
				{
					case eTowerType.Elite:
					{
						// Grade from the floor number. (floor - 1) / 2 is integer division done
						// before the cast, so floors 1 and 2 give 1, floors 3 and 4 give 2, and
						// floor 5 gives 4 / 2 + 1 = 3.
						int iGrade = Mathf.FloorToInt( (float) ( ( _mapFloorMgrForFloorOpenView.GetTiDungeon().floor - 1 ) / 2 + 1 ) );
						openMessage = string.Format( Util.NSL( "{0}성 장비 던전이 오픈되었습니다.", string.Empty ), iGrade );
					}
					break;
					case eTowerType.Week:
					{
						openMessage = string.Format( Util.NSL( "영혼던전 {0}층이 오픈되었습니다.", string.Empty ), _mapFloorMgrForFloorOpenView.GetTiDungeon().floor );
					}
					break;
					case eTowerType.Element:
					{
						openMessage = string.Format( Util.NSL( "정수던전 {0}층이 오픈되었습니다.", string.Empty ), _mapFloorMgrForFloorOpenView.GetTiDungeon().floor );
					}
					break;
				}
				// For a tower type outside the three cases, openMessage stays null when passed to
				// ShowMessage.
				_SMMgr.ShowMessage( Util.NSL( "알림", string.Empty ), openMessage, gameObject, "OnClicked_FloorOpenViewMsgClose" );
				PanelBorderMgr.Instance.BlockInput(false);

				while( _bWaitUntilFloorOpenView )
				{
					// 씬 확인 버튼을 누르면 처리
					yield return null;
				}
				PanelBorderMgr.Instance.BlockInput(true);
			}

			// Also cleared here because in a tutorial no message callback runs to clear it.
			_bWaitUntilFloorOpenView = false;
			_mapFloorMgrForFloorOpenView = null;
		}

		//=====================================
		if( _bWaitUntilClearFloorMsg && _mapFloorMgrForClearFloor != null && _bFromRight_PanelMoveEnter )
		{
			// Reward pop-ups open only after a from-right entry, which Init sets when the previous
			// main mode was not Tower and animated rebuilds always set. The icon is sent OnClick
			// as if tapped, with input released so the player can answer, and the loop waits for
			// the Ok or Cancel path to clear the flag.
			PanelBorderMgr.Instance.BlockInput(false);
			_mapFloorMgrForClearFloor.scriptUIFloorMissionIconMgr_FloorClearReward.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );
			//--------------------------------------------------------------------------------
			while( _bWaitUntilClearFloorMsg )
			{
				yield return null;
			}
		}

		// Reward for all missions of the chapter. The flag is cleared by
		// ChapterAllMissionClearRewardOkComplete, its Cancel handler, ShowNextArea or an
		// UpdateAreaInfos rebuild.
		if( _bWaitUntilClearChapterMissionMsg && _mapAreaMgrForClearChapterMission != null && _bFromRight_PanelMoveEnter )
		{
			PanelBorderMgr.Instance.BlockInput(false);
			_mapAreaMgrForClearChapterMission.scriptUIFloorMissionIconMgr.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );
			//--------------------------------------------------------------------------------
			while( _bWaitUntilClearChapterMissionMsg )
			{
				yield return null;
			}
		}

		// Chapter clear reward on the list's last entry. OnClicked_ChapterClearRewardCancel clears
		// it together with _bWaitUntilNewChapterOpen, and each UpdateFloorInfos recomputes it.
		if( _bWaitUntilClearChapterMsg && _mapFloorMgrForClearChapter != null && _bFromRight_PanelMoveEnter )
		{
			PanelBorderMgr.Instance.BlockInput(false);
			_mapFloorMgrForClearChapter.scriptUIFloorMissionIconMgr_ChapterClearReward.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );
			//--------------------------------------------------------------------------------
			while( _bWaitUntilClearChapterMsg )
			{
				yield return null;
			}
		}

		// While the new-area panel is up, area changes are allowed again, so the
		// OnClicked_NextArea call made by ShowNextArea selects the new area. ShowNextArea also
		// ends this wait.
		if( _bWaitUntilNewChapterOpen )
		{
			_bBlockOnChangeAreaProcess = false;
			PanelBorderMgr.Instance.BlockInput(true);
		}
		while( _bWaitUntilNewChapterOpen )
		{
			yield return null;
		}

		// Queued by CoNewAreaOpen past the last normal chapter or in max-clear mode. The tutorial
		// calls ResetMaxClearShowHelperMintMsg back to end the wait.
		if( _bWaitUntilMaxClearShowHelperMintMsg )
		{
			PanelTutorialMgr.Instance.gameObject.SetActive(true);
			PanelTutorialMgr.Instance.Tutorial_LastDungeon( gameObject, "ResetMaxClearShowHelperMintMsg" );
		}
		//--------------------------------------------------------------------------------
		while( _bWaitUntilMaxClearShowHelperMintMsg )
		{
			yield return null;
		}

		// Tutorial step at the end of the sequence. A running tutorial at one of three clear steps
		// continues once the stored tutorial flag has reached that step. Otherwise, a newly
		// started tutorial sends the main scene back unless it is one of four steps handled on
		// this panel. Otherwise, with no pop-up or simulation panel open, a full-slot hint may
		// show.
		if( PanelTutorialMgr.isRunning &&
			(
				( (int)P3TutorialMgr.GetTutotialTypeFlag() >= (int)eTutorialType.Scenario3_Clear && PanelTutorialMgr.currTutorialType == eTutorialType.Scenario3_Clear ) ||
				( (int)P3TutorialMgr.GetTutotialTypeFlag() >= (int)eTutorialType.EliteTower1_Clear && PanelTutorialMgr.currTutorialType == eTutorialType.EliteTower1_Clear )	 ||
				( (int)P3TutorialMgr.GetTutotialTypeFlag() >= (int)eTutorialType.WeekTower1_Clear && PanelTutorialMgr.currTutorialType == eTutorialType.WeekTower1_Clear )
			)
		)
		{
			// The same call is the test of the next branch, so there it runs only when no tutorial
			// is running.
			PanelTutorialMgr.CheckAndShowTutorialsWhenEnterMainScene();
		}
		else if( !PanelTutorialMgr.isRunning && PanelTutorialMgr.CheckAndShowTutorialsWhenEnterMainScene() )
		{
			if( PanelTutorialMgr.currTutorialType == eTutorialType.Simulation ||
				PanelTutorialMgr.currTutorialType == eTutorialType.EliteTower_Open ||
				PanelTutorialMgr.currTutorialType == eTutorialType.WeekTower_Open ||
				PanelTutorialMgr.currTutorialType == eTutorialType.ElementTower_Open )
			{
				// nothing to do
			}
			else
			{
				P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver );
			}
		}
		else if( !PanelTutorialMgr.isRunning && !scriptUIBattleSimulationMgr.gameObject.activeSelf && SystemMsgMgr.Instance.CurrentWindow == null )
		{
			// Hero slots count as full when owned heroes reach iCurrentCharacterSlotCount, and
			// item slots when the slot list reaches iMaxItemSlotCount. Hints show only while their
			// navi count is 0 or less, and the hero hint is tried first, so at most one appears.
			if( P3GameMgr.Instance.dicCharacters.Count >= P3GameMgr.Instance.iCurrentCharacterSlotCount &&
				P3TutorialMgr.iNaviCountFor_HeroSlot <= 0 )
			{
				PanelTutorialMgr.Instance.ShowTutorial_HeroSlot();
			}
			else if( P3GameMgr.Instance.invenMgr.listItemSlots.Count >= P3GameMgr.Instance.invenMgr.iMaxItemSlotCount &&
				P3TutorialMgr.iNaviCountFor_ItemSlot <= 0 )
			{
				PanelTutorialMgr.Instance.ShowTutorial_ItemSlot();
			}
		}

		// Reached only after every wait above has ended. The area-change block and input are both
		// released here.
		_bBlockOnChangeAreaProcess = false;
		PanelBorderMgr.Instance.BlockInput(false);
	}
	//--------------------------------------------------------------------------------
	void ResetMaxClearShowHelperMintMsg()
	{
		// Callback from Tutorial_LastDungeon. It ends CoProcess's helper wait and hides the
		// tutorial panel that CoProcess activated.
		_bWaitUntilMaxClearShowHelperMintMsg = false;
		if( PanelTutorialMgr.Instance.gameObject.activeSelf )
		{
			PanelTutorialMgr.Instance.gameObject.SetActive( false );
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_FloorOpenViewMsgClose()
	{
		// Dismisses the floor-open announcement and lets CoProcess go on to the reward pop-ups.
		_SMMgr.CloseMessage();
		_bWaitUntilFloorOpenView = false;
	}
	//--------------------------------------------------------------------------------
	public void ProcNewAreaOpen()
	{
		// On the Normal tab, CoNewAreaOpen waits for ShowNextArea only while the shown floor index
		// is below iOpenNormalFloorMax and an open was requested; other towers always wait. Called
		// from ChapterClearRewardOkComplete after a qualifying chapter reward.
		if( _currTowerType == eTowerType.Normal )
		{
			if( _iCurrentShowFloorTableIndex < P3GameMgr.Instance.iOpenNormalFloorMax &&
				P3GlobalDatas.bOpenNextFloor )
			{
				_bWaitUntilNewChapterOpen = true;
			}
			else
			{
				_bWaitUntilNewChapterOpen = false;
			}
		}
		else
		{
			_bWaitUntilNewChapterOpen = true;
		}

		PanelBorderMgr.Instance.BlockInput(true);
		SystemMsgMgr.Instance.CloseMessage();
		StartCoroutine("CoNewAreaOpen");
	}
	//--------------------------------------------------------------------------------
	IEnumerator CoNewAreaOpen()
	{
		// Centring events are ignored while the panel starts. The panel shows the next area
		// number, the current index + 1, so area 3 announces area 4.
		yield return new WaitForEndOfFrame();
		//=====================================
		_bBlockOnChangeAreaProcess = true;

		if( !goPanelNewAreaOpen.activeSelf )
		{
			goPanelNewAreaOpen.SetActive(true);
		}
		goPanelNewAreaOpen.GetComponent<UINewAreaOpenMgr>().Init(
			_aCurrentTowerAreaIndex[ (int)_currTowerType ] + 1,
			gameObject,
			"ShowNextArea",
			_bWaitUntilMaxClearOpen
		);

		// When the next area is beyond iMaxNormalChapterIndex, or the panel is in max-clear mode,
		// the tutorial helper message is also queued for CoProcess, and max-clear mode is
		// consumed.
		if( _aCurrentTowerAreaIndex[ (int)_currTowerType ] + 1 < 0 ||
			_aCurrentTowerAreaIndex[ (int)_currTowerType ] + 1 > P3GlobalDatas.iMaxNormalChapterIndex ||
			_bWaitUntilMaxClearOpen )
		{
			_bWaitUntilMaxClearShowHelperMintMsg = true;
			_bWaitUntilMaxClearOpen = false;
		}

		// Area changes are unblocked during the wait so the scroll made by ShowNextArea can select
		// the new page. The loop ends when ShowNextArea clears the flag.
		if( _bWaitUntilNewChapterOpen )
		{
			_bBlockOnChangeAreaProcess = false;
			PanelBorderMgr.Instance.BlockInput(true);

			while( _bWaitUntilNewChapterOpen )
			{
				yield return null;
			}
		}

		_bBlockOnChangeAreaProcess = false;
		PanelBorderMgr.Instance.BlockInput(false);
	}
	//--------------------------------------------------------------------------------
	public void SetWaitUntilNewCompleteMission( bool bWait )
	{
		// Lets other code hold CoProcess before the reward pop-ups; passing false releases it.
		_bWaitUntilNewCompleteMission = bWait;
	}
	//--------------------------------------------------------------------------------
	void ShowNextArea()
	{
		// Callback from UINewAreaOpenMgr. UpdateAreaInfos(false) adds the new page without
		// resetting the scroll, so OnClicked_NextArea steps from the current page to the next. The
		// chapter-mission flag is cleared after the rebuild because UpdateAreaInfos may have set
		// it again, and both cleared flags release CoProcess and CoNewAreaOpen.
		if( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.Scenario1_Clear )
		{
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}

		UpdateAreaInfos( false );
		_bWaitUntilNewChapterOpen = false;
		_bWaitUntilClearChapterMissionMsg = false;
		OnClicked_NextArea();
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_Test_NewAreaOpen()
	{
		// Always announces the Normal tower's next area, whichever tab is shown.
		if( !goPanelNewAreaOpen.activeSelf )
		{
			goPanelNewAreaOpen.SetActive(true);
		}
		goPanelNewAreaOpen.GetComponent<UINewAreaOpenMgr>().Init(
			_aCurrentTowerAreaIndex[ (int)eTowerType.Normal ] + 1,
			gameObject,
			"ShowNextArea",
			false
		);
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_TabButton_1()
	{
		ProcTabButton( eTowerType.Normal );
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_TabButton_2()
	{
		ProcTabButton( eTowerType.Elite );
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_TabButton_3()
	{
		ProcTabButton( eTowerType.Week );
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_TabButton_4()
	{
		ProcTabButton( eTowerType.Element );
	}
	//--------------------------------------------------------------------------------
	void ProcTabButton( eTowerType nextTowerType, bool bRunPanelMoveEnter = true )
	{
		// Re-clicking the shown tab does nothing. ReceivedFloorInfo first sets _currTowerType to
		// _None so that this check never blocks its rebuild.
		if( _currTowerType == nextTowerType )
		{
			return;
		}

		_currTowerType = nextTowerType;
		// The area and floor indices must be chosen before UpdateAreaInfos and UpdateFloorInfos
		// read them, and the tabs are drawn last.
		UpdateCurrentShowAreaAndFloorIndex();

		UpdateAreaInfos( true );
		// When bRunPanelMoveEnter is false, as from ReceivedFloorInfo, CoProcess is not restarted
		// here, and the caller starts it with first-entry settings.
		UpdateFloorInfos( bRunPanelMoveEnter, true );

		UpdateTabButtons();
	}
	//--------------------------------------------------------------------------------
	void UpdateTabButtons()
	{
		// Counts of newly opened floors are refreshed before the badges read them.
		P3GlobalDatas.UpdateNewOpenFloorEventCount();

		// The selected tab gets sprite BG_TabSelect01 and the ON label colour; every other tab
		// gets BG_TabSelect00 and the OFF colour.
		for( int i = (int) eTowerType.Normal; i < 16; ++i )
		{
			if( _currTowerType == (eTowerType) i )
			{
				if( aButtonTabs[ i ] != null )
				{
					aButtonTabs[ i ].normalSprite = "BG_TabSelect01";
				}
				if( aLabelTabs[ i ] != null )
				{
					aLabelTabs[ i ].color = P3Constant.TabButtonLabelColorON;
				}
			}
			else
			{
				if( aButtonTabs[ i ] != null )
				{
					aButtonTabs[ i ].normalSprite = "BG_TabSelect00";
				}
				if( aLabelTabs[ i ] != null )
				{
					aLabelTabs[ i ].color = P3Constant.TabButtonLabelColorOFF;
				}
			}

			if( aGoNewOnTab[ i ] != null )
			{
				if( P3GlobalDatas.aNewOpenFloorEventCount[ i ] > 0 )
				{
					if( !aGoNewOnTab[ i ].activeSelf )
					{
						aGoNewOnTab[ i ].SetActive( true );
					}
				}
				else
				{
					if( aGoNewOnTab[ i ].activeSelf )
					{
						aGoNewOnTab[ i ].SetActive( false );
					}
				}
			}
		}

		//--------------------------------------------------------------------------------
		if( P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ] < 5 ||
			(int)P3TutorialMgr.GetTutotialTypeFlag() < (int)eTutorialType.EliteTower_Open )
		{
			// Tabs 2, 6 and 7 appear only when both the normal cleared floor and the stored
			// tutorial flag reach their thresholds: floor 5 with EliteTower_Open, floor 13 with
			// WeekTower_Open, and floor 14 with ElementTower_Open. With floor 13 cleared, tab 6
			// shows once the flag reaches WeekTower_Open, while tab 7 stays hidden until floor 14.
			aButtonTabs[ 2 ].gameObject.SetActive(false);
		}
		else
		{
			aButtonTabs[ 2 ].gameObject.SetActive(true);
		}

		if( P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ] < 13 ||
			(int)P3TutorialMgr.GetTutotialTypeFlag() < (int)eTutorialType.WeekTower_Open )
		{
			aButtonTabs[ 6 ].gameObject.SetActive(false);
		}
		else
		{
			aButtonTabs[ 6 ].gameObject.SetActive(true);
		}

		if( P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ] < 14 ||
			(int)P3TutorialMgr.GetTutotialTypeFlag() < (int)eTutorialType.ElementTower_Open )
		{
			aButtonTabs[ 7 ].gameObject.SetActive(false);
		}
		else
		{
			aButtonTabs[ 7 ].gameObject.SetActive(true);
		}
	}

	//--------------------------------------------------------------------------------
	public void OnClicked_PrevArea()
	{
		if( scriptScrollViewArea != null )
		{
			// 움직일때 스프링 끔
			scriptScrollViewArea.DisableSpring();
			// The spring is disabled first, then the row moves 0.8 of a cell to the right,
			// bringing the previous page toward the centre. Calling onDragFinished by hand makes
			// the scroll view finish as if the player had let go, so centring settles on a page
			// and reaches OnChangeArea.
			scriptScrollViewArea.MoveRelative( new Vector3( ( scriptGridArea.cellWidth * 0.8f ) , 0f, 0f ) );
			scriptScrollViewArea.onDragFinished();
		}
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_NextArea()
	{
		// Mirror of OnClicked_PrevArea with a negative offset. ShowNextArea relies on it to step
		// onto the newly added page.
		if( scriptScrollViewArea != null )
		{
			// 움직일때 스프링 끔
			scriptScrollViewArea.DisableSpring();
			scriptScrollViewArea.MoveRelative( new Vector3( ( scriptGridArea.cellWidth * -0.8f ) , 0f, 0f ) );
			scriptScrollViewArea.onDragFinished();
		}
	}
	//--------------------------------------------------------------------------------
	void OnChangeArea( GameObject newCenterObject )
	{
		// Ignored while _bBlockOnChangeAreaProcess is set. Otherwise, the centred page's own
		// iAreaIndex decides which area is selected.
		if( _bBlockOnChangeAreaProcess )
		{
			return;
		}

		UIMapAreaMgr temp = newCenterObject.GetComponent<UIMapAreaMgr>();
		OnClicked_Area( temp.iAreaIndex );
	}
	//--------------------------------------------------------------------------------
	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	//--------------------------------------------------------------------------------
	void OnClicked_Area( int iAreaIndex )
	{
		// Reselecting the same area does nothing, which also absorbs the centring event raised for
		// the already selected page. A new area starts at its first table row; for example, rows
		// 11–20 select 11. Then the dots, name and floor list are redrawn with the entry
		// animation.
		if( _aCurrentTowerAreaIndex[ (int) _currTowerType ] == iAreaIndex )
		{
			return;
		}

		_aCurrentTowerAreaIndex[ (int) _currTowerType ] = iAreaIndex;
		UpdateMinMaxFloorIndexInArea();
		_aCurrentTowerFloorTableIndex[ (int) _currTowerType ] = _iMinFloorTableIndexInArea;

		UpdateAreaIndex();
		UpdateAreaName();
		UpdateFloorInfos( true, true );
	}
	//--------------------------------------------------------------------------------
	void OnClicked_Back()
	{
	}
	//--------------------------------------------------------------------------------
	void OnClicked_Floor( int iFloorTableIndex )
	{
		// Callback from each UIMapFloorMgr with the floor's dungeon table index. The selection is
		// stored before any check, so it remains even when entry is refused.
		Debug.Log( "OnClicked_Floor : " + iFloorTableIndex );
		_aCurrentTowerFloorTableIndex[ (int) _currTowerType ] = iFloorTableIndex;
		_iCurrentShowFloorTableIndex = iFloorTableIndex;

		P3TIDungeon tiDungeon = (P3TIDungeon) P3TableMgr.Instance.GetData( eTableType.Dungeon, iFloorTableIndex );

		// 파티 체크 : 준비되지 않은 파티가 있을 경우 - pvp 저장 전이면 알리문구 없음.
		if( SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty() )
		{
			return;
		}
		
		// 주간 던전은 현재 주차가 아니면 입장 못함
		if( tiDungeon.week != 0 && P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex != Util.GetCurrentP3WeekIndexFromServerTime() )
		{
			// Week dungeons, those with week != 0, can be entered only while the loaded week
			// equals the week from server time. Otherwise the player is told, and
			// OnClicked_WeekDungeonTimeOut reloads.
			SystemMsgMgr.Instance.ShowMessage(
				Util.NSL( "알림", string.Empty ),
				Util.NSL(  "기간이 만료되어 입장할 수 없습니다.", string.Empty ),
				gameObject,
				"OnClicked_WeekDungeonTimeOut"
			);
			
			// 주간 던전의 다음 리셋시간 초기화
			P3GameMgr.Instance.SetNextDailyResetTimeToNow();
			return;
		}

		// Stores the dungeon in global data, then asks the main scene to open the battle-ready
		// menu. Without a main scene, the selection is only stored.
		P3GlobalDatas.UpdateDungeonInfo( tiDungeon );
		if( P3GlobalDatas.scriptMainSceneMgr != null )
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_SubMenuButton_BattleReady", SendMessageOptions.DontRequireReceiver );
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_WeekDungeonTimeOut()
	{
		SystemMsgMgr.Instance.CloseMessage();

		// Clearing all four received flags makes Init restart the request chain from the first
		// Normal page, which then fetches Week, Elite and Element with the new week index.
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedFloorList = false;
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedWeekFloorList = false;
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedEliteFloorList = false;
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList = false;
		Init();
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_ButtonBattleSimulation()
	{
		// Use toggles only while CanUseBattleSimulation allows it. Otherwise it is forced off and
		// a shop offer is shown, and its Ok callback picks the normal or premium key product by
		// the current mode.
		P3GameMgr.Instance.CheckBattleSimulation();
		if( P3GameMgr.Instance.CanUseBattleSimulation() )
		{
			P3GlobalDatas.bUsingBattleSimulation = !( P3GlobalDatas.bUsingBattleSimulation );
		}
		else
		{
			P3GlobalDatas.bUsingBattleSimulation = false;
			if( P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium )
			{
				_SMMgr.ShowMessage(
					Util.NSL( "알림", string.Empty ),
					Util.NSL( "게임 진행을 빠르게 시뮬레이션 할 수 있습니다.\n\n유료 아이템을 구매하러 가시겠습니까?", string.Empty ),
					gameObject,
					"OnClicked_ShopForBuyBattleSimulation2",
					"OnClicked_CloseMessage"
				);
			}
			else
			{
				_SMMgr.ShowMessage(
					Util.NSL( "알림", string.Empty ),
					Util.NSL( "게임 진행을 빠르게 시뮬레이션 할 수 있습니다.\n\n유료 아이템을 구매하러 가시겠습니까?", string.Empty ),
					gameObject,
					"OnClicked_ShopForBuyBattleSimulation",
					"OnClicked_CloseMessage"
				);
			}
		}

		// Redrawn on both paths, which also refreshes every floor entry.
		UpdateBattleSimulationInfo();
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_ButtonBattleSimulationMode01()
	{
		// Choosing the active mode again does nothing. The mode can be changed whether or not
		// simulation is switched on.
		if( P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Normal )
		{
			return;
		}
		P3GlobalDatas.currBattleSimulationMode = eBattleSimulationMode.Normal;
		UpdateBattleSimulationInfo();
	}
	//--------------------------------------------------------------------------------
	public void OnClicked_ButtonBattleSimulationMode02()
	{
		if( P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium )
		{
			return;
		}
		P3GlobalDatas.currBattleSimulationMode = eBattleSimulationMode.Premium;
		UpdateBattleSimulationInfo();
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ShopForBuyBattleSimulation()
	{
		// Closes the offer, records which product the shop should show, then opens the shop
		// through the main scene if one exists.
		_SMMgr.CloseMessage();

		P3GlobalDatas.currShopProductType = eShopProductType.SimulationKey;
		if( P3GlobalDatas.scriptMainSceneMgr )
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver );
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ShopForBuyBattleSimulation2()
	{
		// Same as OnClicked_ShopForBuyBattleSimulation, but for the premium key product.
		_SMMgr.CloseMessage();

		P3GlobalDatas.currShopProductType = eShopProductType.PremiumSimulationKey;
		if( P3GlobalDatas.scriptMainSceneMgr )
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver );
		}
	}
	//--------------------------------------------------------------------------------
	public void UpdateBattleSimulationGameObject()
	{
		// Visible only once normal floor 5 is cleared and the tutorial flag reaches Simulation.
		// SetActive is called only when the state changes.
		if( P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ] < 5 ||
			(int)P3TutorialMgr.GetTutotialTypeFlag() < (int)eTutorialType.Simulation )
		{
			if( goBattleSimulation.activeSelf )
			{
				goBattleSimulation.SetActive(false);
			}
		}
		else
		{
			if( !(goBattleSimulation.activeSelf) )
			{
				goBattleSimulation.SetActive(true);
			}
		}
	}
	//--------------------------------------------------------------------------------
	public void UpdateBattleSimulationInfo()
	{
		// Three looks: on in normal mode, on in premium mode, and off. The inactive mode's name
		// and ticket count are wrapped in colour markup. When off, the chosen mode keeps a grey
		// check while the other is cleared, and the button name moves from x 22 to x -11.
		P3GameMgr.Instance.CheckBattleSimulation();
		if( P3GlobalDatas.bUsingBattleSimulation )
		{
			if( P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Normal )
			{
				buttonBattleSimulation.normalSprite = "UI_Button_BattleSkip01ON";
				labelbuttonBattleSimulationName.transform.localPosition = new Vector3( 22f, -18f, 0f );

				spriteButtonSimulation01Check.color		 = Color.white;
				labelBattleSimulation01.text			 = string.Format( "{0}", Util.NSL( "빠른진행", string.Empty ) );
				labelBattleSimulationKey01.text			 = string.Format( "{0}", P3GameMgr.Instance.iBattleSimulationTicket );

				spriteButtonSimulation02Check.color		 = Color.clear;
				labelBattleSimulation02.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", Util.NSL( "프리미엄", string.Empty ) );
				labelBattleSimulationKey02.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", P3GameMgr.Instance.iBattleSimulationTicket2 );
			}
			else
			{
				buttonBattleSimulation.normalSprite = "UI_Button_BattleSkip02ON";
				labelbuttonBattleSimulationName.transform.localPosition = new Vector3( 22f, -18f, 0f );

				spriteButtonSimulation01Check.color		 = Color.clear;
				labelBattleSimulation01.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", Util.NSL( "빠른진행", string.Empty ) );
				labelBattleSimulationKey01.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", P3GameMgr.Instance.iBattleSimulationTicket );

				spriteButtonSimulation02Check.color		 = Color.white;
				labelBattleSimulation02.text			 = string.Format( "{0}", Util.NSL( "프리미엄", string.Empty ) );
				labelBattleSimulationKey02.text			 = string.Format( "{0}", P3GameMgr.Instance.iBattleSimulationTicket2 );

			}
		}
		else
		{
			buttonBattleSimulation.normalSprite = "UI_Button_BattleSkipOFF";
			labelbuttonBattleSimulationName.transform.localPosition = new Vector3( -11f, -18f, 0f );

			spriteButtonSimulation01Check.color		 = ( P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Normal ) ? Color.gray : Color.clear;
			labelBattleSimulation01.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", Util.NSL( "빠른진행", string.Empty ) );
			labelBattleSimulationKey01.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", P3GameMgr.Instance.iBattleSimulationTicket );

			spriteButtonSimulation02Check.color		 = ( P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium ) ? Color.gray : Color.clear;
			labelBattleSimulation02.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", Util.NSL( "프리미엄", string.Empty ) );
			labelBattleSimulationKey02.text			 = string.Format( "[c][b3b3b3]{0}[-][/c]", P3GameMgr.Instance.iBattleSimulationTicket2 );
		}

		// Every pooled floor object, active or not, redraws its own simulation state.
		foreach( GameObject floorObj in _listFloorObj )
		{
			if( floorObj == null )
			{
				continue;
			}

			UIMapFloorMgr floorMgr = floorObj.GetComponent<UIMapFloorMgr>();
			if( floorMgr == null )
			{
				continue;
			}

			floorMgr.UpdateBattleSimulationInfo();
		}
	}
	//--------------------------------------------------------------------------------
	public void ProcBattleSimulation()
	{
		// Remembers the target floor for its tower so the list comes back to it, then requests the
		// run. The reply arrives in RecvEvent as RES_SIMULATION, which opens the result panel.
		// Offline only a warning is shown.
		_aCurrentTowerFloorTableIndex[ (int) P3GlobalDatas.currTowerType ] = P3GlobalDatas.currTowerDungeonTableIndex;
		P3GlobalDatas.ClearSearchFloorInfo();

		if( P3GlobalDatas.bUseServer )
		{
			_networkMgr.controller.ReqSimulation( P3GlobalDatas.currTowerType, P3GlobalDatas.currTowerFloor, P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium );
		}
		else
		{
			_SMMgr.ShowWarnningMessage_OfflineVersion();
			return;
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_NewSuperBossOk()
	{
		_SMMgr.CloseMessage();

		// Entering needs at least DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON summon keys; with fewer,
		// a notice is shown and closed through SystemMsgMgr's own CloseMessage. With enough, the
		// boss is stored globally and the scene changes.
		if ( P3GameMgr.Instance.iSuperBossSummonKey < P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON )
		{//토끼단을 찾기 위해 필요한 추적기가 부족하여 월드 보스 입장이 불가능 할때 응답
			SystemMsgMgr.Instance.ShowMessage( Util.NSL( "알림", string.Empty ), Util.NSL( "추적기가 부족하여 토끼단을 찾을 수 없습니다.", string.Empty ), SystemMsgMgr.Instance.gameObject, "CloseMessage" );
		}
		else
		{
			P3GlobalDatas.UpdateSuperBossInfo( _newSuperBoss );
			P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eSuperBoss;
			PanelBorderMgr.Instance.ChangeScene( "SuperBossScene", false );
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_NewSuperBossCancel()
	{
		_SMMgr.CloseMessage();
		// Cancelling closes the offer and clears _bWaitUntilSuperBossMessage.
		_bWaitUntilSuperBossMessage = false;
	}
	//--------------------------------------------------------------------------------
	void UpdateSuperboss()
	{
		// Consumes the pending boss index. It is reset to 0 whether or not the boss was found, so
		// each index is offered at most once.
		if( P3GlobalDatas.iSuperBossIndex > 0 )
		{
			_newSuperBoss = P3GameMgr.Instance.superBossMgr.GetSuperBoss(P3GlobalDatas.iSuperBossIndex);

			if( _newSuperBoss != null )
			{
				_SMMgr.ShowWantedMonMessage( _newSuperBoss, gameObject, "OnClicked_NewSuperBossOk", "OnClicked_NewSuperBossCancel" );
			}
			P3GlobalDatas.iSuperBossIndex = 0;
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_NewSuperBossClose()
	{
		// Starts from scale 1 and tweens to 0 over 0.25 s with easeInBack. Ignoring time scale
		// keeps it moving when the game time scale is 0. NewSuperBossCloseComplete then
		// deactivates the panel.
		goPanelNewSuperBoss.transform.localScale = Vector3.one;
		iTween.ScaleTo( goPanelNewSuperBoss, iTween.Hash(
			"scale", Vector3.zero,
			"time", 0.25f,
			"islocal", true,
			"ignoretimescale", true,
			"easetype", iTween.EaseType.easeInBack,
			"oncomplete", "NewSuperBossCloseComplete",
			"oncompletetarget", gameObject
			)
		);
	}
	//--------------------------------------------------------------------------------
	void NewSuperBossCloseComplete()
	{
		if( goPanelNewSuperBoss.activeSelf )
		{
			goPanelNewSuperBoss.SetActive(false);
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_MissionReward( int iFloorTableIndex )
	{
		// The floor index is stored first, because the Ok handler and the server reply both read
		// it back to know which mission to settle. The pop-up appears only for a complete mission
		// whose reward is not yet received.
		_aCurrentTowerFloorTableIndex[ (int) _currTowerType ] = iFloorTableIndex;

		P3FloorClearMission floorMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(
			_aCurrentTowerFloorTableIndex[ (int) _currTowerType ]
		);
		if( floorMission != null && floorMission.IsComplete() && !floorMission.IsRewardRecevied() )
		{
			_SMMgr.ShowFloorMissionRewardMessage( floorMission, gameObject, "OnClicked_MissionRewardOk", "OnClicked_MissionRewardCancel" );
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_MissionRewardCancel()
	{
		// Declining releases CoProcess's mission wait without changing mission state.
		_SMMgr.CloseMessage();
		SetWaitUntilNewCompleteMission(false);
	}
	//--------------------------------------------------------------------------------
	void OnClicked_MissionRewardOk()
	{
		// Online, the handler only sends the request, and RecvEvent applies the result. Offline,
		// it marks the reward received and grants it here by drop type, using drop_count_min as
		// the amount.
		_SMMgr.CloseMessage();

		P3FloorClearMission floorMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(
			_aCurrentTowerFloorTableIndex[ (int) _currTowerType ]
		);
		if( P3GlobalDatas.bUseServer )
		{
			// 보상을 받을수 있느냐 요청
			_networkMgr.controller.ReqFloorMissionReward( _aCurrentTowerFloorTableIndex[ (int) _currTowerType ] );
		}
		else
		{
			// 보낼 곳이 없으니 클라에서 처리
			P3GameMgr.Instance.floorClearMissionMgr.RewardRecvComplete( _aCurrentTowerFloorTableIndex[ (int) _currTowerType ] );

			eDropType eType		= (eDropType) floorMission.tiItemDrop_Reward.type;
			switch( eType )
			{
				case eDropType.Item:	// (1)
				{
					// An item index is tried as an element first, then as a material. Only when
					// neither matches is a single inventory item created.
					eElement eItem = Util.GetElementTypeByItemIndex( floorMission.tiItemDrop_Reward.item_index );
					if( eItem != eElement.Null )
					{
						P3GameMgr.Instance.aElements[ (int) eItem ] += floorMission.tiItemDrop_Reward.drop_count_min;
					}
					else
					{
						eMaterialType eMaterial = Util.GetMaterialTypeByItemIndex( floorMission.tiItemDrop_Reward.item_index );
						if( eMaterial != eMaterialType.Null )
						{
							P3GameMgr.Instance.aMaterials[ (int) eMaterial ] += floorMission.tiItemDrop_Reward.drop_count_min;
						}
						else
						{
							P3Item itemData = new P3Item();
							itemData.Set(
								floorMission.tiItemDrop_Reward.item_index,
								0,
								1
							);
							P3GameMgr.Instance.invenMgr.AddItem( itemData );
						}
					}
				}
				break;
				case eDropType.Hero:	// (2)
				{
					P3GameMgr.Instance.SummonNewCharacter( floorMission.tiItemDrop_Reward.item_index );
				}
				break;
				case eDropType.Jewel:	// (3)
				{
					P3GameMgr.Instance.iJewel += floorMission.tiItemDrop_Reward.drop_count_min;
					P3GlobalDatas.UpdateJewel();
				}
				break;
				case eDropType.Cash:	// (4)
				{
					P3GameMgr.Instance.iGold += floorMission.tiItemDrop_Reward.drop_count_min;
					P3GlobalDatas.UpdateGold();
				}
				break;
			}

			MissionRewardComplete();
		}
	}
	//--------------------------------------------------------------------------------
	void MissionRewardComplete()
	{
		// Redraws the floor list without animation or scroll reset, so reward marks update in
		// place, then releases the mission wait.
		UpdateFloorInfos( false, false );
		SetWaitUntilNewCompleteMission(false);
	}
	//--------------------------------------------------------------------------------
	public void Proc_ChapterClearReward(P3Achievement achievement)
	{
		// There are two overloads, one for an achievement and one for a quest. Both end in
		// ChapterClearRewardOkComplete once the reward is granted: online through
		// P3GlobalEventMgr's callback, offline directly.
		_currentSelectedAchievement = achievement;
		_SMMgr.ShowAchievementRewardMessage( achievement, gameObject, "OnClicked_ChapterClearRewardOk", "OnClicked_ChapterClearRewardCancel" );
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ChapterClearRewardOk()
	{
		_SMMgr.CloseMessage();

		if (_currentSelectedAchievement == null)
			return;

		if( P3GlobalDatas.bUseServer )
		{
			P3GlobalEventMgr.Instance.NReq_AchievementReward(_currentSelectedAchievement, gameObject, "ChapterClearRewardOkComplete");
		}
		else
		{
			P3GameMgr.Instance.achievementMgr.GetAchievementReward(_currentSelectedAchievement);
			ChapterClearRewardOkComplete();
		}
	}
	//--------------------------------------------------------------------------------
	public void Proc_ChapterClearReward(P3Quest quest)
	{
		_currentSelectedQuest = quest;
		_SMMgr.ShowQuestRewardMessage( quest, gameObject, "OnClicked_ChapterClearRewardOk_Quest", "OnClicked_ChapterClearRewardCancel" );
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ChapterClearRewardOk_Quest()
	{
		_SMMgr.CloseMessage();

		if (_currentSelectedQuest == null)
			return;

		if (P3GlobalDatas.bUseServer)
		{
			P3GlobalEventMgr.Instance.NReq_QuestReward(_currentSelectedQuest, gameObject, "ChapterClearRewardOkComplete");
		}
		else
		{
			P3GameMgr.Instance.questMgr.GetQuestReward(_currentSelectedQuest);
			ChapterClearRewardOkComplete();
		}
	}
	//--------------------------------------------------------------------------------
    void ChapterClearRewardOkComplete()
    {
        // Only an achievement whose req_func is 19, on the Normal tab, starts the new-area
        // sequence; quests and other achievements just refresh counts and the list. The selection
        // is cleared after this check because the check reads it.
        if ( _currTowerType == eTowerType.Normal && _currentSelectedAchievement != null && _currentSelectedAchievement.tiAchievement.req_func == 19 )
        {//챕터를 클리어 하는 도전 과제 보상으로 새로운 던전을 오픈할 때 사용
            ProcNewAreaOpen();
        }
        _currentSelectedQuest = null;
        _currentSelectedAchievement = null;

        P3GlobalDatas.UpdateRewardCount();
        UpdateFloorInfos( false, false );
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ChapterClearRewardCancel()
	{
		// Cancelling ends one wait only: the floor reward flag if set; otherwise the chapter
		// reward flag together with the new-area wait.
		_SMMgr.CloseMessage();
		_currentSelectedQuest = null;
		_currentSelectedAchievement = null;

		if( _bWaitUntilClearFloorMsg )
		{
			_bWaitUntilClearFloorMsg = false;
		}
		else if( _bWaitUntilClearChapterMsg )
		{
			_bWaitUntilClearChapterMsg = false;
			_bWaitUntilNewChapterOpen = false;
		}
	}
	//--------------------------------------------------------------------------------
	public void Proc_ChapterAllMissionClearReward(P3Achievement achievement)
	{
		// Same pattern for the reward of all missions in a chapter. The quest selection is cleared
		// so the Ok handler settles only this achievement.
		_currentSelectedAchievement = achievement;
		_currentSelectedQuest = null;
		_SMMgr.ShowAchievementRewardMessage( achievement, gameObject, "OnClicked_ChapterAllMissionClearRewardOk", "OnClicked_ChapterAllMissionClearRewardCancel" );
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ChapterAllMissionClearRewardOk()
	{
		_SMMgr.CloseMessage();

		if (_currentSelectedAchievement == null)
			return;

		if( P3GlobalDatas.bUseServer )
		{
			P3GlobalEventMgr.Instance.NReq_AchievementReward(_currentSelectedAchievement, gameObject, "ChapterAllMissionClearRewardOkComplete");
		}
		else
		{
			P3GameMgr.Instance.achievementMgr.GetAchievementReward(_currentSelectedAchievement);
			ChapterAllMissionClearRewardOkComplete();
		}
	}
	//--------------------------------------------------------------------------------
	public void Proc_ChapterAllMissionClearReward_Quest(P3Quest quest)
	{
		_currentSelectedAchievement = null;
		_currentSelectedQuest = quest;
		_SMMgr.ShowQuestRewardMessage(quest, gameObject, "OnClicked_ChapterAllMissionClearRewardOk_Quest", "OnClicked_ChapterAllMissionClearRewardCancel");
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ChapterAllMissionClearRewardOk_Quest()
	{
		_SMMgr.CloseMessage();

		if (_currentSelectedQuest == null)
			return;

		if (P3GlobalDatas.bUseServer)
		{
			P3GlobalEventMgr.Instance.NReq_QuestReward(_currentSelectedQuest, gameObject, "ChapterAllMissionClearRewardOkComplete");
		}
		else
		{
			P3GameMgr.Instance.questMgr.GetQuestReward(_currentSelectedQuest);
			ChapterAllMissionClearRewardOkComplete();
		}
	}
	//--------------------------------------------------------------------------------
	void ChapterAllMissionClearRewardOkComplete()
	{
		_currentSelectedAchievement = null;
		_currentSelectedQuest = null;

		P3GlobalDatas.UpdateRewardCount();
		// Refreshes the page of the current area, found through _aCurrentTowerAreaIndex, so the
		// area must not change between the pop-up and the reply.
		_listAreaObj[ _aCurrentTowerAreaIndex[ (int) _currTowerType ] ].GetComponent<UIMapAreaMgr>().UpdateChapterAllMissionClearInfo();
		if( _bWaitUntilClearChapterMissionMsg )
		{
			_bWaitUntilClearChapterMissionMsg = false;
		}
	}
	//--------------------------------------------------------------------------------
	void OnClicked_ChapterAllMissionClearRewardCancel()
	{
		_SMMgr.CloseMessage();
		_currentSelectedAchievement = null;

		// Releases CoProcess's chapter-mission wait so the sequence moves on.
		if( _bWaitUntilClearChapterMissionMsg )
		{
			_bWaitUntilClearChapterMissionMsg = false;
		}
	}
	//--------------------------------------------------------------------------------
	public void Init()
	{
		// Called each time the panel opens. Area-change events stay blocked until CoProcess ends,
		// and the tab comes from P3GlobalDatas.currTowerType.
		_bIniting = true;
		_bBlockOnChangeAreaProcess = true;
		_bWaitUntilNewCompleteMission = false;

		_currTowerType = P3GlobalDatas.currTowerType;
		// Returning from the Tower mode itself enters from the left (false). Any other previous
		// mode enters from the right, which also lets CoProcess open reward pop-ups.
		_bFromRight_PanelMoveEnter = P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Tower ? false : true;
		scriptEnterExitMgr.OnEnterReady( true, _bFromRight_PanelMoveEnter );

		if( scriptUIBattleSimulationMgr.gameObject.activeSelf )
		{
			scriptUIBattleSimulationMgr.gameObject.SetActive(false);
		}

		UpdateBattleSimulationGameObject();
		UpdateBattleSimulationInfo();

		if( P3GlobalDatas.bUseServer )
		{
			// The first two scenario tutorials use local data. Otherwise only the first missing
			// list is requested here, and RecvEvent chains the rest in the order Normal (page by
			// page), Week, Elite, Element, with the Element reply calling ReceivedFloorInfo. A
			// stale week index restarts the chain from Week.
			if( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.Scenario1_Clear )
			{
				InitComplete_Client();
			}
			else if( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.Scenario2_Clear )
			{
				InitComplete_Client();
			}
			else if( !P3GameMgr.Instance.floorClearMissionMgr.bReceivedFloorList )
			{
				_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Normal, 1 );
			}
			else if( ! P3GameMgr.Instance.floorClearMissionMgr.bReceivedWeekFloorList ||
				P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex != Util.GetCurrentP3WeekIndexFromServerTime() )
			{
				_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Week, 0 );
			}
			else if( ! P3GameMgr.Instance.floorClearMissionMgr.bReceivedEliteFloorList ||
					P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex != Util.GetCurrentP3WeekIndexFromServerTime() )
			{
				_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Elite, 0 );
			}
			else if( ! P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList ||
					P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex != Util.GetCurrentP3WeekIndexFromServerTime() )
			{
				_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Element, 0 );
			}
			else
			{
				// 시간 지나서 FloorInfo를 재요청 한 경우
				InitComplete_Server();
			}
		}
		else
		{
			InitComplete_Client();
		}
	}
	//--------------------------------------------------------------------------------
	void InitComplete_Client()
	{
		// Marks every list as received for the week taken from server time, so Init requests
		// nothing more until the week changes or the flags are cleared.
		P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex = Util.GetCurrentP3WeekIndexFromServerTime();
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedFloorList = true;
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedWeekFloorList = true;
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedEliteFloorList = true;
		P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList = true;

		ReceivedFloorInfo();
	}
	//--------------------------------------------------------------------------------
	void InitComplete_Server()
	{
		ReceivedFloorInfo();
	}
	//--------------------------------------------------------------------------------
	void ReceivedFloorInfo()
	{
		// The indices are computed for the stored tab first. The tab is then built without
		// animation, with unknown types falling back to Normal, and CoProcess is restarted with
		// first-entry settings.
		UpdateCurrentShowAreaAndFloorIndex();

		eTowerType showTowerType = _currTowerType;
		// Clearing the tab makes ProcTabButton see a change even when the same tab is requested.
		_currTowerType = eTowerType._None;
		switch( showTowerType )
		{
			case eTowerType.Week:		ProcTabButton( eTowerType.Week, false );		break;
			case eTowerType.Elite:		ProcTabButton( eTowerType.Elite, false );		break;
			case eTowerType.Element:	ProcTabButton( eTowerType.Element, false );		break;
			default:					ProcTabButton( eTowerType.Normal, false );		break;
		}

		_bRunPanelMoveEnter = true;
		_bFirst_PanelMoveEnter = true;
		StopCoroutine("CoProcess");
		StartCoroutine("CoProcess");
		_bIniting = false;
	}
	//--------------------------------------------------------------------------------
	public void ReInit()
	{
		// Refreshes in place: area pages are not rebuilt, only the current page's completion info,
		// and the chapter-mission pop-up is queued if its reward mark shows. Scroll and entry
		// flags are cleared, so the restarted CoProcess runs only its pop-up and tutorial phases.
		_bWaitUntilNewCompleteMission = false;
		_bWaitUntilClearChapterMissionMsg = false;
		if( _listAreaObj[ _aCurrentTowerAreaIndex[ (int) _currTowerType ] ] != null )
		{
			UIMapAreaMgr areamgr = _listAreaObj[ _aCurrentTowerAreaIndex[ (int) _currTowerType ] ].GetComponent<UIMapAreaMgr>();
			if( areamgr != null )
			{
				areamgr.UpdateAreaCompleteInfo();
				if( areamgr.spriteRewardReady.gameObject.activeSelf )
				{
					// 챕터전체미션 클리어를 위해 대기
					_bWaitUntilClearChapterMissionMsg	= true;
					_mapAreaMgrForClearChapterMission	= areamgr;
				}
			}
		}

		UpdateCurrentShowAreaAndFloorIndex();
		UpdateFloorInfos( false, false );

		_bUpdateAreaScrollInCoroution = false;
		_bUpdateFloorScrollInCoroution = false;
		_bRunPanelMoveEnter = false;
		_bWaitUntilPanelMoveEnterComplete = false;

		StopCoroutine("CoProcess");
		StartCoroutine("CoProcess");
	}
	//--------------------------------------------------------------------------------
	void UpdateAreaIndex()
	{
		// Starts at 1 to skip the placeholder. The selected dot gets sprite UI_SliderThumb_B01 and
		// pops from scale 1.5 to 1 over 0.3 s.
		for( int i = 1; i < _listSpriteAreaIndex.Count; ++i )
		{
			if( _listSpriteAreaIndex[i] != null  )
			{
				if( i == _aCurrentTowerAreaIndex[ (int) _currTowerType ] )
				{
					_listSpriteAreaIndex[ i ].spriteName = "UI_SliderThumb_B01";
					TweenScale temp = TweenScale.Begin( _listSpriteAreaIndex[ i ].gameObject, 0.3f, Vector3.one );
					temp.from = new Vector3( 1.5f, 1.5f, 1f );
				}
				else
				{
					_listSpriteAreaIndex[ i ].spriteName = "UI_SliderThumb_B00";
				}
			}
		}
	}
	//--------------------------------------------------------------------------------
	void UpdateAreaName()
	{
		// All three non-normal tabs take the chapter name from the Week table row for floor 1 of
		// the current week, and the label keeps its old text if that row is missing. Normal uses
		// the chapter name for the area index. The name root then bounces in from scale 0 over 0.2
		// s.
		if( _currTowerType == eTowerType.Week || _currTowerType == eTowerType.Elite || _currTowerType == eTowerType.Element )
		{
			P3TIDungeon tiDungeon = P3TableMgr.Instance.GetDungeonData( eTowerType.Week, 1, P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex );
			if( tiDungeon != null )
			{
				labelAreaName.text = tiDungeon.NSL_chapter_name();
			}
		}
		else
		{
			labelAreaName.text = P3String.GetChapterNameString( _aCurrentTowerAreaIndex[ (int) _currTowerType ] );
		}

		TweenScale temp	= TweenScale.Begin( goAreaNameRoot, 0.2f, Vector3.one );
		temp.from		= Vector3.zero;
		temp.method		= UITweener.Method.BounceOut;
	}
	//--------------------------------------------------------------------------------
	void UpdateMinMaxFloorIndexInArea()
	{
		// Scans every dungeon table row from 1 to GetCount and keeps rows of this tower in the
		// current area (Normal) or the current week (others). For example, Week rows 41–50 holding
		// floors 1–10 give a table range of 41–50 and a floor range of 1–10.
		_iMinFloorTableIndexInArea	= int.MaxValue;
		_iMaxFloorTableIndexInArea	= int.MinValue;
		_iMinFloorInArea			= int.MaxValue;
		_iMaxFloorInArea			= int.MinValue;

		P3TIDungeon tiDungeon = null;
		int dungeonCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
		for( int i = 1; i <= dungeonCount; ++i )
		{
			tiDungeon = P3TableMgr.Instance.GetData( eTableType.Dungeon, i ) as P3TIDungeon;
			if( tiDungeon.tower_type == (int) _currTowerType )
			{
				if( ( _currTowerType == eTowerType.Normal && _aCurrentTowerAreaIndex[ (int) _currTowerType ] == tiDungeon.area_type ) ||
					( _currTowerType == eTowerType.Week && P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex == tiDungeon.week ) ||
					( _currTowerType == eTowerType.Element && P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex == tiDungeon.week ) ||
					( _currTowerType == eTowerType.Elite && P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex == tiDungeon.week ) )
				{
					if( _iMinFloorTableIndexInArea > i )
					{
						_iMinFloorTableIndexInArea = i;
					}
					if( _iMaxFloorTableIndexInArea < i )
					{
						_iMaxFloorTableIndexInArea = i;
					}

					if( _iMinFloorInArea > tiDungeon.floor )
					{
						_iMinFloorInArea = tiDungeon.floor;
					}
					if( _iMaxFloorInArea < tiDungeon.floor )
					{
						_iMaxFloorInArea = tiDungeon.floor;
					}
				}
			}
		}
	}
	//--------------------------------------------------------------------------------
	GameObject GetAreaObject( int iAreaIndex )
	{
		// Grows the pool up to the index. The first growth must be for index 1, which adds the
		// null placeholder and the template itself; each later index adds a clone. The object is
		// reactivated because an earlier rebuild may have turned it off.
		while( _listAreaObj.Count <= iAreaIndex )
		{
			if( iAreaIndex == 1 )
			{
				// 첫번째 항목은 리스트를 순서대로 사용하기 위해 tempObj을 추가
				_listAreaObj.Add( null );
				_listAreaObj.Add( goAreaObj001 );
			}
			else
			{
				_listAreaObj.Add( Util.AddPrefabsObject( goAreaObj001, goAreaObj001.transform.parent ) );
			}
		}

		if( _listAreaObj[ iAreaIndex ].gameObject.activeSelf == false )
		{
			_listAreaObj[ iAreaIndex ].gameObject.SetActive(true);
		}

		return _listAreaObj[ iAreaIndex ];
	}
	//--------------------------------------------------------------------------------
	UISprite GetAreaIndexSprite( int iAreaIndex )
	{
		// Same pool pattern for the indicator dots. Clones get their number as label text and an x
		// of 44 × (index − 1), so dot 3 sits at 88.
		while( _listSpriteAreaIndex.Count <= iAreaIndex )
		{
			if( iAreaIndex == 1 )
			{
				// 첫번째 항목은 리스트를 순서대로 사용하기 위해 tempObj을 추가
				_listSpriteAreaIndex.Add( null );
				_listSpriteAreaIndex.Add( goAreaIndex01.GetComponentInChildren<UISprite>() );
			}
			else
			{
				GameObject go		= Util.AddPrefabsObject( goAreaIndex01, goAreaIndex01.transform.parent );
				go.GetComponentInChildren<UILabel>().text = iAreaIndex.ToString();
				go.transform.localPosition = new Vector3( 44 * ( iAreaIndex - 1 ), go.transform.localPosition.y, go.transform.localPosition.z );
				_listSpriteAreaIndex.		Add( go.GetComponentInChildren<UISprite>() );
			}
		}

		if( _listSpriteAreaIndex[ iAreaIndex ].gameObject.activeSelf == false )
		{
			_listSpriteAreaIndex[ iAreaIndex ].gameObject.SetActive(true);
		}

		return _listSpriteAreaIndex[ iAreaIndex ];
	}
	//--------------------------------------------------------------------------------
	void UpdateAreaInfos( bool bResetPosition = true )
	{
		// Rebuilds the area pages for the current tab and leaves the highest used page number in
		// areaCount; pages and dots above it are turned off. The chapter-mission wait is
		// recomputed here.
		int areaCount = 0;
		_bWaitUntilClearChapterMissionMsg = false;

		if( _currTowerType == eTowerType.Week || _currTowerType == eTowerType.Elite || _currTowerType == eTowerType.Element )
		{
			// Week, Elite and Element use a single page named after the week index.
			areaCount = 1;

			GameObject areaObj = GetAreaObject( areaCount );
			areaObj.name		= string.Format( "Area{0:D03}_{1:D03}", areaCount, P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex );
			UIMapAreaMgr areamgr = areaObj.GetComponent<UIMapAreaMgr>();
			areamgr.Init( _currTowerType, areaCount, P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex );
			if( _aCurrentTowerAreaIndex[ (int) _currTowerType ] == areaCount && areamgr.spriteRewardReady.gameObject.activeSelf )
			{
				// 챕터전체미션 클리어를 위해 대기
				_bWaitUntilClearChapterMissionMsg	= true;
				_mapAreaMgrForClearChapterMission	= areamgr;
			}

			UISprite areaIndex = GetAreaIndexSprite( areaCount );
			areaIndex.name		= string.Format( "AreaIndex{0:D03}", areaCount );
			areaIndex.gameObject.GetComponent<IndexButtonEventSender>().Init();
		}
		else
		{
			// Normal walks table rows up to the index returned by GetNextFloor and adds a page
			// whenever area_type rises. For example, rows with areas 1,1,1,2 add page 1 at row 1
			// and page 2 at row 4. iBeforeFloor holds the first floor of the latest area reached,
			// and iAfterFloor the floor of the previous row.
			int iBeforeFloor	= int.MaxValue;
			int iAfterFloor		= int.MinValue;

			// 최대로 열려있는 층
			int iMaxFloor		=  P3GameMgr.Instance.GetNextFloor( (int) eTowerType.Normal );
			int dungeonCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
			for( int i = 1; i <= dungeonCount; ++i )
			{
				if( i > iMaxFloor )
					break;

				P3TIDungeon tiDungeon = P3TableMgr.Instance.GetData( eTableType.Dungeon, i ) as P3TIDungeon;

				// Before a row is handled, the clear-chapter achievement for that floor range is
				// checked. Online, an unclaimed one stops the walk, so later areas stay closed
				// until the reward is taken; offline, it is marked claimed and the walk continues.
				P3Achievement achievement = P3GameMgr.Instance.achievementMgr.GetAchievementForClearChapter( iBeforeFloor, iAfterFloor );
				if( achievement != null && achievement.state != eAchievementState.RewardComplete )
				{
					// 로컬에서는 자동으로 다음 맵이 열려가면 안됨
					if( P3GlobalDatas.bUseServer )
					{
						break;
					}
					else
					{
						achievement.state = eAchievementState.RewardComplete;
					}
				}

				if( areaCount < tiDungeon.area_type )
				{
					iBeforeFloor = tiDungeon.floor;
					// A new area gets a page only when its first floor is within
					// iOpenNormalFloorMax.
					if( iBeforeFloor <= P3GameMgr.Instance.iOpenNormalFloorMax )
					{
						areaCount = tiDungeon.area_type;
						GameObject areaObj = GetAreaObject( areaCount );
						areaObj.name = string.Format( "ScenarioArea{0:D03}", areaCount );
						UIMapAreaMgr areamgr = areaObj.GetComponent<UIMapAreaMgr>();
						areamgr.Init( _currTowerType, areaCount );
						if( _aCurrentTowerAreaIndex[ (int) _currTowerType ] == areaCount && areamgr.spriteRewardReady.gameObject.activeSelf )
						{
							// 챕터전체미션 클리어를 위해 대기
							_bWaitUntilClearChapterMissionMsg	= true;
							_mapAreaMgrForClearChapterMission	= areamgr;
						}

						UISprite areaIndex = GetAreaIndexSprite( areaCount );
						areaIndex.name = string.Format( "ScenarioAreaIndex{0:D03}", areaCount );
						areaIndex.gameObject.GetComponent<IndexButtonEventSender>().Init( _listAreaObj[ areaCount ] );
					}
				}

				iAfterFloor = tiDungeon.floor;
			}
		}

		// 생성된 object들을 토글

		for( int i = areaCount + 1; i < _listAreaObj.Count; ++i )
		{
			if( _listAreaObj[ i ] != null && _listAreaObj[ i ].activeSelf )
			{
				_listAreaObj[ i ].SetActive(false);
			}
		}

		for( int i = areaCount + 1; i < _listSpriteAreaIndex.Count; ++i )
		{
			if( _listSpriteAreaIndex[ i ] != null && _listSpriteAreaIndex[i].gameObject.activeSelf )
			{
				_listSpriteAreaIndex[ i ].gameObject.SetActive(false);
			}
		}

		// Only active pages are laid out. The scroll position is kept when bResetPosition is
		// false, as ShowNextArea needs.
		scriptGridArea.Reposition();

		if( bResetPosition )
		{
			scriptScrollViewArea.ResetPosition();
		}
		
		// Centres the dot row. Dots span 0 to 44 × (count − 1), so the root moves by −22 × (count
		// − 1); with 5 areas the dots run from 0 to 176 and the root sits at −88.
		goAreaIndexRoot.transform.localPosition = new Vector3( 22 * -( areaCount - 1 ), goAreaIndexRoot.transform.localPosition.y, goAreaIndexRoot.transform.localPosition.z );
		UpdateAreaIndex();
		UpdateAreaName();

		// Centring on the selected page is left to CoProcess.
		_bUpdateAreaScrollInCoroution = true;
	}
	//--------------------------------------------------------------------------------
	GameObject GetNextFloorListObj()
	{
		// Pre-increments the shared counter, so the first call of a rebuild returns slot 1. The
		// pool grows by at most one entry per call, plus the placeholder on the very first.
		_iFloorObjCount++;
		if( _listFloorObj.Count <= _iFloorObjCount )
		{
			if( _iFloorObjCount == 1 )
			{
				// 첫번째 항목은 리스트를 순서대로 사용하기 위해 tempObj을 추가
				_listFloorObj.Add( null );
				_listFloorObj.Add( goFloorObj001 );
			}
			else
			{
				_listFloorObj.Add( Util.AddPrefabsObject( goFloorObj001, goFloorObj001.transform.parent ) );
			}
		}

		if( _listFloorObj[ _iFloorObjCount ].activeSelf == false )
		{
			_listFloorObj[ _iFloorObjCount ].SetActive(true);
		}

		return _listFloorObj[ _iFloorObjCount ];
	}
	//--------------------------------------------------------------------------------
	void UpdateFloorInfos( bool bRunPanelMoveEnter, bool bChangeScroll )
	{
		// Rebuilds the floor list for the current tab from the dungeon table in table order, then
		// appends one chapter reward entry. The three wait flags are reset and recomputed so they
		// reflect only the entries built now.
		_iFloorObjCount = 0;
		int iCurrentWeek	= P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex;
		int iMaxFloor		= P3GameMgr.Instance.GetNextFloor( (int) eTowerType.Normal );
		_bWaitUntilFloorOpenView = false;
		_bWaitUntilClearFloorMsg = false;
		_bWaitUntilClearChapterMsg = false;

		int dungeonCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
		for( int i = 1; i <= dungeonCount; ++i )
		{
			P3TIDungeon tiDungeon = P3TableMgr.Instance.GetData( eTableType.Dungeon, i ) as P3TIDungeon;
			if( tiDungeon == null )
				continue;

			// 지하감옥 탭별 던전에 따라 구별하기 위한 분기 처리문
			if( tiDungeon.tower_type != (int) _currTowerType )
				continue;

			// Keeps Normal rows of the current area and other towers' rows of the current week.
			// Any other tower type skips every row.
			switch( _currTowerType )
			{
				case eTowerType.Normal:
				{
					// 현재 구간에 나타낼 정보만 받아 오기 위한 분기 처리문
					if( tiDungeon.area_type != _aCurrentTowerAreaIndex[ (int) _currTowerType ] )
						continue;
				}
				break;
				case eTowerType.Elite:
				case eTowerType.Week:
				case eTowerType.Element:
				{
					// 현재 주간에 나타낼 정보만 받아 오기 위한 분기 처리문
					if( tiDungeon.week != iCurrentWeek )
						continue;
				}
				break;

				default:
					continue;
			}

			// 시나리오던전은 최대 열린 던전까지만 표시
			if( _currTowerType == eTowerType.Normal )
			{
				// Normal floors above iOpenNormalFloorMax are left out.
				if( tiDungeon.floor > P3GameMgr.Instance.iOpenNormalFloorMax )
					continue;
			}

			GameObject goNext = GetNextFloorListObj();
			goNext.name = string.Format( "FloorObj{0:D03}_{1:D03}", _iFloorObjCount, tiDungeon.floor );
			
			switch( _currTowerType )
			{
				case eTowerType.Normal:
				{
					// Normal entries attach the clear-floor achievement; the others attach the
					// clear-chapter quest for that single floor. A complete, unclaimed one on the
					// last played floor queues the floor reward pop-up.
					P3Achievement achievement = P3GameMgr.Instance.achievementMgr.GetAchievementForClearFloor( tiDungeon.floor );
					goNext.GetComponent<UIMapFloorMgr>().Init( i, gameObject, "OnClicked_Floor", achievement );
					if( achievement != null && achievement.state == eAchievementState.Complete && (int) P3GameMgr.Instance.aLastPlayedFloorTableIndex[ (int) _currTowerType ] == i )
					{
						// 미션 보상을 받으러 가기 위해 대기
						_bWaitUntilClearFloorMsg				= true;
						_mapFloorMgrForClearFloor				= goNext.GetComponent<UIMapFloorMgr>();
					}
				}
				break;

				case eTowerType.Elite:
				case eTowerType.Week:
				case eTowerType.Element:
				{
					P3Quest quest = P3GameMgr.Instance.questMgr.GetQuestForClearChapter( _currTowerType, tiDungeon.floor, tiDungeon.floor, tiDungeon.week );
					goNext.GetComponent<UIMapFloorMgr>().Init( i, gameObject, "OnClicked_Floor", null, quest );
					if( quest != null && quest.state == eQuestState.Complete && (int) P3GameMgr.Instance.aLastPlayedFloorTableIndex[ (int) _currTowerType ] == i )
					{
						// 미션 보상을 받으러 가기 위해 대기
						_bWaitUntilClearFloorMsg				= true;
						_mapFloorMgrForClearFloor				= goNext.GetComponent<UIMapFloorMgr>();
					}
				}
				break;
			}

			switch( _currTowerType )
			{
				case eTowerType.Elite:
				case eTowerType.Week:
				case eTowerType.Element:
				{
					// A floor is newly unlocked when its parents_index lies above this tower's
					// seen mark and at or below the normal cleared maximum. It is queued for the
					// reveal and becomes the scroll target. For example, with seen 10 and cleared
					// 12, rows with parents_index 11 and 12 qualify, and the later row wins.
					if( tiDungeon.parents_index > (int) P3GameMgr.Instance.aTowerFloorOpenView[ (int) _currTowerType ] &&
						tiDungeon.parents_index <= P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ] )
					{
						// 처음 여는 층 연출 효과을 위해 대기
						_bWaitUntilFloorOpenView			= true;
						_mapFloorMgrForFloorOpenView		= goNext.GetComponent<UIMapFloorMgr>();
						_iCurrentShowFloorTableIndex	= tiDungeon.index;
					}
				}
				break;
			}

			if( _iFloorObjCount == 1 )
			{
				goNext.GetComponent<UIMapFloorMgr>().EnableObjForSize();
			}
		}

		if( _bWaitUntilFloorOpenView && _mapFloorMgrForFloorOpenView != null )
		{
			// The enter button of the floor to reveal stays off until CoProcess turns it back on.
			_mapFloorMgrForFloorOpenView.UpdateEnterButtonInfo(false);
		}

		bool bUpdateChapterMgr = true;
		// _iMaxFloorInArea comes from the last UpdateMinMaxFloorIndexInArea call, so that call
		// must match the current area. An area reaching past the open maximum gets no chapter
		// reward entry.
		if( _currTowerType == eTowerType.Normal && _iMaxFloorInArea > P3GameMgr.Instance.iOpenNormalFloorMax )
		{
			// 열리지 않은 지역은 챕터보상 객체를 표시하지 않는다.
			bUpdateChapterMgr = false;
		}

		if( bUpdateChapterMgr )
		{
			GameObject goNext = GetNextFloorListObj();
			goNext.name = "FloorObj999_ChapterClearReward";
			UIMapFloorMgr chapterRewardIcon = goNext.GetComponent<UIMapFloorMgr>();
			chapterRewardIcon.InitForChapterClearReward( _currTowerType, _aCurrentTowerAreaIndex[ (int) _currTowerType ], _iMinFloorInArea, _iMaxFloorInArea, iCurrentWeek );
			// A visible reward-ready mark on that entry queues the chapter reward pop-up.
			if( chapterRewardIcon.spriteChapterClearRewardReady.gameObject.activeSelf )
			{
				// 챕터보상을 받으러 가기 위해 대기
				_bWaitUntilClearChapterMsg				= true;
				_mapFloorMgrForClearChapter				= chapterRewardIcon;
			}
		}

		// 나머지는 이벤트 처리만 꺼둠
		for( int i = _iFloorObjCount + 1; i < _listFloorObj.Count; ++i )
		{
			// Unused pooled entries are renamed and deactivated, not destroyed, so later rebuilds
			// can reuse them.
			_listFloorObj[ i ].name = string.Format( "FloorObj{0:D03}_empty", i );
			_listFloorObj[ i ].SetActive(false);
		}

		scriptUITableFloor.Reposition();

		// The position is reset now, and the exact scroll is applied later by CoProcess.
		if( bChangeScroll )
		{
			scriptScrollViewPanelFloor.ResetPosition();
			_bUpdateFloorScrollInCoroution = true;
		}

		if( bRunPanelMoveEnter )
		{
			// With animation, the rebuild counts as a later, from-right entry. CoProcess restarts,
			// which runs its whole sequence again, pop-up checks included.
			_bRunPanelMoveEnter = true;
			_bFirst_PanelMoveEnter = false;
			_bFromRight_PanelMoveEnter = true;
			StopCoroutine("CoProcess");
			StartCoroutine("CoProcess");
		}
	}
	//--------------------------------------------------------------------------------
	void UpdateCurrentShowAreaAndFloorIndex()
	{
		// 주간, 엘리트, 정수 던전은 한 페이지에서 끝
		if( _currTowerType == eTowerType.Week || _currTowerType == eTowerType.Elite || _currTowerType == eTowerType.Element )
		{
			// Single page. The floor to show is the remembered selection, else the last played
			// floor of this tower, else the first row of the current week.
			_aCurrentTowerAreaIndex[ (int) _currTowerType ] = 1;
			UpdateMinMaxFloorIndexInArea();

			if( _aCurrentTowerFloorTableIndex[ (int) _currTowerType ] > 0 )
			{
				_iCurrentShowFloorTableIndex = _aCurrentTowerFloorTableIndex[ (int) _currTowerType ];
			}
			else if( P3GameMgr.Instance.aLastPlayedFloorTableIndex[ (int) _currTowerType ] > 0 )
			{
				_iCurrentShowFloorTableIndex = P3GameMgr.Instance.aLastPlayedFloorTableIndex[ (int) _currTowerType ];
			}
			else
			{
				_iCurrentShowFloorTableIndex = _iMinFloorTableIndexInArea;
			}
		}
		else
		{
			// Normal tries, in order: the quest search floor; the material search floor (chosen
			// when currSearchMaterialItemIndex is set); the hero enchant stone search floor; the
			// remembered selection; then the last played normal floor, which also becomes the
			// remembered selection.
			if( P3GlobalDatas.currSearchQuestFloorIndex > 0 )
			{
				_iCurrentShowFloorTableIndex = P3GlobalDatas.currSearchQuestFloorIndex;
			}
			else if( P3GlobalDatas.currSearchMaterialItemIndex > 0 )
			{
				_iCurrentShowFloorTableIndex = P3GlobalDatas.currSearchMaterialFloorIndex;
			}
			else if( P3GlobalDatas.currSearchHeroEnchantStoneFloorIndex > 0 )
			{
				_iCurrentShowFloorTableIndex = P3GlobalDatas.currSearchHeroEnchantStoneFloorIndex;
			}
			else if( _aCurrentTowerFloorTableIndex[ (int) _currTowerType ] > 0 )
			{
				_iCurrentShowFloorTableIndex = _aCurrentTowerFloorTableIndex[ (int) _currTowerType ];
			}
			else
			{
				_iCurrentShowFloorTableIndex = (int) P3GameMgr.Instance.aLastPlayedFloorTableIndex[ (int) eTowerType.Normal ];
				_aCurrentTowerFloorTableIndex[ (int) _currTowerType ] = _iCurrentShowFloorTableIndex;
			}

			// Clamped to iOpenNormalFloorMax, then the area is read from that table row. A value
			// of 0 or below falls back to area 1.
			if( _iCurrentShowFloorTableIndex > P3GameMgr.Instance.iOpenNormalFloorMax )
			{
				_iCurrentShowFloorTableIndex = P3GameMgr.Instance.iOpenNormalFloorMax;
			}

			if( _iCurrentShowFloorTableIndex > 0 )
			{
				P3TIDungeon tiDungeon = P3TableMgr.Instance.GetData( eTableType.Dungeon, _iCurrentShowFloorTableIndex ) as P3TIDungeon;
				_aCurrentTowerAreaIndex[ (int) _currTowerType ] = tiDungeon.area_type;
			}
			else
			{
				_aCurrentTowerAreaIndex[ (int) _currTowerType ] = 1;
			}

			UpdateMinMaxFloorIndexInArea();
		}
		Debug.Log( "iCurrentShowFloor : " + _iCurrentShowFloorTableIndex + " : " + P3GlobalDatas.currTowerDungeonTableIndex + " : " + _currTowerType );
	}
	//--------------------------------------------------------------------------------
	void UpdateAreaScroll()
	{
		// Centres the grid on the selected page and pops it in from scale 0.8. If the centring
		// reports back through onCenter, OnClicked_Area sees the same index and returns.
		scriptGridArea.gameObject.GetComponent<UICenterOnChild>().CenterOn( _listAreaObj[ _aCurrentTowerAreaIndex[ (int) _currTowerType ] ].transform );
		TweenScale temp = TweenScale.Begin( _listAreaObj[ _aCurrentTowerAreaIndex[ (int) _currTowerType ] ], 0.25f, Vector3.one );
		temp.from = new Vector3( 0.8f, 0.8f, 1f );
	}
	//--------------------------------------------------------------------------------
	void UpdateFloorScroll()
	{
		// Turns the selected floor into a vertical scrollbar value. Its position among the active
		// entries is found by scanning up to the first inactive one. Positions 1–2 give the top
		// (0), positions within the last two of _iFloorObjCount give the bottom (1), and others
		// give position / last active position. With 12 entries, position 6 gives 6 / 12 = 0.5 and
		// position 11 gives 1.
		if( ( _iCurrentShowFloorTableIndex >= _iMinFloorTableIndexInArea ) && ( _iCurrentShowFloorTableIndex <= _iMaxFloorTableIndexInArea ) )
		{
			int iCurrentShowFloorObjInded = 1;
			int iMaxFloorObjInded = 1;

			// update해주고 내가 보고 있는 층이 어디인지 조사
			for( int i = 1; i < _listFloorObj.Count; ++i )
			{
				if( _listFloorObj[ i ].activeSelf == false )
					break;

				UIMapFloorMgr floorMgr = _listFloorObj[ i ].GetComponent<UIMapFloorMgr>();
				if( floorMgr.iFloorTableIndex == _iCurrentShowFloorTableIndex )
				{
					iCurrentShowFloorObjInded = i;
				}

				iMaxFloorObjInded = i;
			}

			if( iCurrentShowFloorObjInded > 2 )
			{
				if( iCurrentShowFloorObjInded > ( _iFloorObjCount - 2 ) )
				{
					scriptScrollViewPanelFloor.ResetPosition();
					scriptScrollViewPanelFloor.verticalScrollBar.value = 1.0f;
					scriptScrollViewPanelFloor.UpdatePosition();
				}
				else
				{
					scriptScrollViewPanelFloor.verticalScrollBar.value = (float) ( iCurrentShowFloorObjInded ) / (float) ( iMaxFloorObjInded );
				}
			}
			else
			{
				scriptScrollViewPanelFloor.ResetPosition();
				scriptScrollViewPanelFloor.verticalScrollBar.value = 0.0f;
			}
		}
		else
		{
			scriptScrollViewPanelFloor.ResetPosition();
			scriptScrollViewPanelFloor.verticalScrollBar.value = 0.0f;
		}
	}
	//--------------------------------------------------------------------------------
	void PanelMoveEnter( bool bFirst, bool bFromRight )
	{
		// The move list is rebuilt each time from the current floor objects.
		// PanelMoveEnterComplete is the callback that ends CoProcess's wait.
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnEnter( bFirst, bFromRight, gameObject, "PanelMoveEnterComplete" );
	}
	//--------------------------------------------------------------------------------
	void PanelMoveEnterComplete()
	{
		_bWaitUntilPanelMoveEnterComplete = false;
	}
	//--------------------------------------------------------------------------------
	public void PanelMoveExit( bool bToRight, GameObject targetObject, string targetFunc  )
	{
		// Same move list for leaving. The caller's target object and function are passed to OnExit
		// as its completion callback.
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit( bToRight, targetObject, targetFunc  );
	}
	//--------------------------------------------------------------------------------
	void PanelAddMoveObjects()
	{
		// Picks at most five active floor objects: the first one visible in the floor panel, then
		// the next four active ones in list order, whether visible or not. Active objects before
		// the first visible one are skipped.
		int iCreatedCount = 0;
		int iMoveCount = 5;

		foreach( GameObject floorObj in _listFloorObj )
		{
			if( floorObj == null )
				continue;

			if( floorObj.activeSelf == false )
				continue;

			if( iCreatedCount == 0 )
			{
				if( scriptScrollViewPanelFloor.gameObject.GetComponent<UIPanel>().IsVisible( floorObj.transform.position ) )
				{
					// 스크롤 뷰 이므로 화면에 보이는 것들만 걸러낸다.
					scriptEnterExitMgr.AddMoveObjects( floorObj, false );
					++iCreatedCount;
				}
			}
			else if( iCreatedCount < iMoveCount )
			{
				scriptEnterExitMgr.AddMoveObjects( floorObj, false );
				++iCreatedCount;
			}
			else
			{
				break;
			}
		}
	}
	//--------------------------------------------------------------------------------
	public void RecvEvent( OperationResponse response )
	{
		// Payload bytes come from the PAYL parameter and the protocol code from SIGN. Each case
		// reads its own protobuf message from the same stream.
		MemoryStream stream = new MemoryStream( (byte[]) response.Parameters[ (byte) eP3NetParameterType.PAYL ] );

		switch( (int) response.Parameters[ (byte) eP3NetParameterType.SIGN ] )
		{
			case (int) eP3NetProtocol.RES_FLOOR_MISSION_REWARD:
			{
				dralelor.ResFloorMissionReward args	= P3ProtoBufSerializer.Deserialize< dralelor.ResFloorMissionReward >( stream );

				Debug.Log("RES_FLOOR_MISSION_REWARD result =[" + args.result + "]");

				if( args.result == dralelor.ResFloorMissionReward.ResultCode.RESULT_OK )
				{
					// Settles the floor stored by OnClicked_MissionReward, so that selection must
					// not change while the request is pending.
					P3GameMgr.Instance.floorClearMissionMgr.RewardRecvComplete( _aCurrentTowerFloorTableIndex[ (int) _currTowerType ] );

					// Any reward sent to the mailbox (post counts for heroes, items or summon
					// stones) leads to a single mailbox notice after all grants.
					bool bSendMessage = false;
					// 골드
					if( args.gainGold > 0 )
					{
						// Gold and jewel take the server's current totals rather than adding the
						// gain.
						P3GameMgr.Instance.iGold = args.currentGold;
						P3GlobalDatas.UpdateGold();
					}

					// 캐쉬
					if( args.gainCash > 0 )
					{
						P3GameMgr.Instance.iJewel = args.currentCash;
						P3GlobalDatas.UpdateJewel();
					}

					// 캐릭터
					if( args.hero.Count > 0 )
					{
						for( int i = 0; i < args.hero.Count; ++i )
						{
							if( args.hero[ i ] == null )
								continue;

							P3GameMgr.Instance.NProc_Character( args.hero[ i ] );
						}
						// The new-character count is updated only when no hero went to the
						// mailbox.
						if( args.post_hero_count > 0 )
						{
							bSendMessage = true;
						}
						else
						{
							P3GlobalDatas.UpdateNewCharacterCount();
						}
					}

					// 아이템
					if( args.reward_item.Count > 0 )
					{
						for( int i = 0; i < args.reward_item.Count; ++i )
						{
							if( args.reward_item[ i ] == null )
								continue;

							P3GameMgr.Instance.invenMgr.NProc_AddItem( args.reward_item[ i ] );
						}
						if( args.post_item_count > 0 )
						{
							bSendMessage = true;
						}
					}

					//원소
					for( int i = 1; i < 7; ++i )
					{
						if ( args.gainElement[ i ]>0 )
						{
							P3GameMgr.Instance.aElements[i]				= args.currentElement[ i ];
							break;
						}
					}

					// 재료
					for( int i = 1; i < 11; ++i )
					{
						// Materials 1–10, and enchant stones 1–6 below, copy the server's current
						// amount for each index with a positive gain.
						if ( args.gainMaterial[ i ] > 0 )
						{
							P3GameMgr.Instance.aMaterials[i]			= args.currentMaterial[ i ];
						}
					}

					// 소환석
					if( args.post_summon_stone_count > 0 )
					{
						bSendMessage = true;
					}

					// 영웅 각성석
					for( int i = 1; i <= 6; ++i )
					{
						if ( args.gain_enchant_stone[ i ] > 0 )
						{
							P3GameMgr.Instance.aHeroEnchantStones[i]	= args.current_enchant_stone[ i ];
						}
					}

					if( bSendMessage )
					{
						SystemMsgMgr.Instance.ShowMessage( Util.NSL( "알림", string.Empty ),
						                                  Util.NSL( "보상이 우편으로 발송되었습니다. 우편함을 확인해주세요.", string.Empty ),
						                                  SystemMsgMgr.Instance.gameObject,
						                                  "CloseMessage"
						                                  );
					}

					MissionRewardComplete();
				}
				else
				{
					// Result codes not listed leave the reason empty.
					string reasonString = string.Empty;
					switch( args.result )
					{
						case dralelor.ResFloorMissionReward.ResultCode.DATABASE :			reasonString = Util.NSL( "알려지지 않은 문제가 발생했습니다.", string.Empty );	break;
						case dralelor.ResFloorMissionReward.ResultCode.DATA_TABLE :		reasonString = Util.NSL( "데이터 테이블에서 문제가 발생했습니다.", string.Empty );	break;
						case dralelor.ResFloorMissionReward.ResultCode.SATISFY_NOT :		reasonString = Util.NSL( "완료되지 않은 미션입니다.", string.Empty );	break;
					}
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL( "층미션 보상 요청 실패", string.Empty ), reasonString );
				}
			}
			break;
			case (int) eP3NetProtocol.RES_DUNGEON_FLOOR_LIST:
			{
				dralelor.ResDungeonFloorList args	= P3ProtoBufSerializer.Deserialize< dralelor.ResDungeonFloorList >( stream );

				Debug.Log("RES_DUNGEON_FLOOR_LIST result =[" + args.result + "]");

				if( args.result == dralelor.ResDungeonFloorList.ResultCode.RESULT_OK )
				{
					// The reply chain runs as follows. Element ends it with ReceivedFloorInfo,
					// Elite requests Element, and Week requests Elite. Normal pages request the
					// next area until the highest floor code seen reaches max_floor, then request
					// Week. Each tower reply stores the week index and its received flag.
					if( args.tower_type == dralelor.eTowerType.ELEMENT )
					{
						for( int i = 0; i < args.floor.Count; ++i )
						{
							dralelor.Floor floor = args.floor[ i ];
							if( floor == null )
								continue;

							P3FloorClearMission floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission( floor.floor_code );
							if( floorClearMission == null )
								continue;

							floorClearMission.NProc_SetInfo( floor );
							// Clear flags are indexed by the floor number of the matched table
							// row, not by floor_code.
							P3GameMgr.Instance.aElementFloorClearFlags[ floorClearMission.tiDungeon.floor ]	= floor.is_clear;

							P3GameMgr.Instance.SetFloorMonsterClearFlag( eTowerType.Element, floorClearMission.tiDungeon.floor, floor.is_all_clear_monster );
						}
						P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex = (int) args.week;
						P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList = true;

						ReceivedFloorInfo();
					}
					else if( args.tower_type == dralelor.eTowerType.ELITE )
					{
						for( int i = 0; i < args.floor.Count; ++i )
						{
							dralelor.Floor floor = args.floor[ i ];
							if( floor == null )
								continue;
							P3FloorClearMission floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission( floor.floor_code );
							if( floorClearMission == null )
								continue;

							floorClearMission.NProc_SetInfo( floor );
							P3GameMgr.Instance.aEliteFloorClearFlags[ floorClearMission.tiDungeon.floor ]	= floor.is_clear;

							P3GameMgr.Instance.SetFloorMonsterClearFlag( eTowerType.Elite, floorClearMission.tiDungeon.floor, floor.is_all_clear_monster );
						}
						P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex = (int) args.week;
						P3GameMgr.Instance.floorClearMissionMgr.bReceivedEliteFloorList = true;

						_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Element, 0 );
					}
					else if( args.tower_type == dralelor.eTowerType.WEEK )
					{
						for( int i = 0; i < args.floor.Count; ++i )
						{
							dralelor.Floor floor = args.floor[ i ];
							if( floor == null )
								continue;

							P3FloorClearMission floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission( floor.floor_code );
							if( floorClearMission == null )
								continue;

							floorClearMission.NProc_SetInfo( floor );
							P3GameMgr.Instance.aWeekFloorClearFlags[ floorClearMission.tiDungeon.floor ]	= floor.is_clear;

							P3GameMgr.Instance.SetFloorMonsterClearFlag( eTowerType.Week, floorClearMission.tiDungeon.floor, floor.is_all_clear_monster );
						}
						P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex = (int) args.week;
						P3GameMgr.Instance.floorClearMissionMgr.bReceivedWeekFloorList = true;

						_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Elite, 0 );
					}
					else
					{
						// Normal replies also carry the cleared maximum floors for Normal and
						// Elite and the last played normal floor.
						P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Normal ] = args.max_floor;
						P3GameMgr.Instance.aClearedMaxFloor[ (int) eTowerType.Elite ] = args.elite_max_floor;

						P3GameMgr.Instance.aLastPlayedFloorTableIndex[ (int) eTowerType.Normal ] = args.lastest_floor;

						int iMaxFloor = -1;
						for( int i = 0; i < args.floor.Count; ++i )
						{
							dralelor.Floor floor = args.floor[ i ];
							if( floor == null )
								continue;

							P3FloorClearMission floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission( floor.floor_code );
							if( floorClearMission == null )
								continue;

							floorClearMission.NProc_SetInfo( floor );
							P3GameMgr.Instance.SetFloorMonsterClearFlag( eTowerType.Normal, floorClearMission.tiDungeon.floor, floor.is_all_clear_monster );

							if( iMaxFloor < floor.floor_code )
							{
								iMaxFloor = floor.floor_code;
							}
						}

						// For example, with max_floor 25 and a highest floor_code of 20 on this
						// page, page tower_area_type + 1 is requested next. A page reaching 25
						// completes the Normal part and sets its received flag.
						if( iMaxFloor >= args.max_floor )
						{
							P3GameMgr.Instance.floorClearMissionMgr.bReceivedFloorList = true;
							_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Week, 0 );
						}
						else
						{
							_networkMgr.controller.ReqDungeonFloorList( (int) eTowerType.Normal, (int) args.tower_area_type + 1 );
						}
					}
				}
			}
			break;
			case (int) eP3NetProtocol.RES_SIMULATION:
			{
				dralelor.ResSimulation args	= P3ProtoBufSerializer.Deserialize< dralelor.ResSimulation >( stream );

				Debug.Log("RES_SIMULATION result =[" + args.result + "]");

				if( args.result == dralelor.ResSimulation.ResultCode.RESULT_OK )
				{
					Debug.Log( string.Format( "ResSimulation. {0},{1} {2}", args.type, args.floor, args.is_succ ) );

					// On success the simulation panel is opened and given the whole reply.
					if( !scriptUIBattleSimulationMgr.gameObject.activeSelf )
					{
						scriptUIBattleSimulationMgr.gameObject.SetActive(true);
					}
					scriptUIBattleSimulationMgr.Init( args );
				}
				else
				{
					string reasonString = string.Empty;
					switch( args.result )
					{
						case dralelor.ResSimulation.ResultCode.DATABASE :						reasonString = Util.NSL( "알려지지 않은 문제가 발생했습니다.", string.Empty );	break;
						case dralelor.ResSimulation.ResultCode.DATA_TABLE :					reasonString = Util.NSL( "데이터 테이블에서 문제가 발생했습니다.", string.Empty );	break;
						case dralelor.ResSimulation.ResultCode.FAULT_DP :						reasonString = Util.NSL( "DP가 부족합니다.", string.Empty );						break;
						case dralelor.ResSimulation.ResultCode.FAULT_FLOOR :					reasonString = Util.NSL( "빠른 진행 기능을 사용할 수 없습니다.", string.Empty );		break;
						case dralelor.ResSimulation.ResultCode.FAULT_DUP :						reasonString = Util.NSL( "빠른 진행 기능을 사용할 수 없습니다.", string.Empty );		break;
						case dralelor.ResSimulation.ResultCode.FAULT_NO_CLEAR :				reasonString = Util.NSL( "아직 클리어하지 못한 층입니다.", string.Empty );			break;
						case dralelor.ResSimulation.ResultCode.FAULT_NO_TICKET :				reasonString = Util.NSL( "빠른 진행 티켓이 부족합니다. 진행할 수 없습니다.", string.Empty );	break;
						case dralelor.ResSimulation.ResultCode.FAULT_PREMIUM_NO_TICKET :		reasonString = Util.NSL( "빠른 진행 티켓이 부족합니다. 진행할 수 없습니다.", string.Empty );	break;
					}
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL( "빠른 진행 요청 실패", string.Empty ), reasonString );
				}
			}
			break;
			default:
			Debug.Log("Error : Unknown Protocol[" + (int) response.Parameters[ (byte) eP3NetParameterType.SIGN ] + "]");
			break;
		}
	}
}
