/*
 * Drives the event tower panel. Init picks the tower type from the current event type. It then
 * either asks the server for the event floor list or, when the list is already held or no server
 * is used, goes straight to ReceivedFloorInfo. ReceivedFloorInfo chooses the floor to show, builds
 * one pooled floor object per event dungeon entry, and starts two coroutines: CoProcess, which
 * blocks input through the slide-in and each pending wait flag, and CoEventLoadImage, which shows
 * and downloads the event banner and PT textures. Server replies reach RecvEvent while the
 * component is enabled; per-tower state is kept in arrays indexed by _currTowerType.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PanelEventTowerMgr : MonoBehaviour
{
	public GameObject goButtonClose;

	public UIEnterExitMgr scriptEnterExitMgr;

	public GameObject goFloorRoot;

	public UIScrollView scriptScrollViewPanelFloor;

	public UITable scriptUITableFloor;

	public GameObject goFloorObj001;

	public GameObject goRewardButton;

	public GameObject goRankButton;

	private P3NetworkMgr _networkMgr;

	private SystemMsgMgr _SMMgr;

	private bool _bIniting;

	private eTowerType _currTowerType;

	/// <summary>
	/// Indexed by (int)_currTowerType, so every eTowerType value used here must be below 16 or the
	/// lookup throws IndexOutOfRangeException.
	/// </summary>
	private int[] _aCurrentTowerAreaIndex = new int[16];

	/// <summary>
	/// The floor table index last chosen for each tower type. A value of 0 means none has been
	/// chosen yet, and UpdateCurrentShowAreaAndFloorIndex then falls back to the last played floor.
	/// </summary>
	private int[] _aCurrentTowerFloorTableIndex = new int[16];

	private int _iCurrentShowFloorTableIndex = 1;

	/// <summary>
	/// These extremes are reset by UpdateMinMaxFloorIndexInArea and are left unchanged when the
	/// event list has two or fewer entries.
	/// </summary>
	private int _iMinFloorTableIndexInArea = 2147483647;

	private int _iMaxFloorTableIndexInArea = -2147483648;

	private int _iMinFloorInArea = 2147483647;

	private int _iMaxFloorInArea = -2147483648;

	private List<UISprite> _listSpriteAreaIndex = new List<UISprite>();

	private List<GameObject> _listAreaObj = new List<GameObject>();

	private List<GameObject> _listFloorObj = new List<GameObject>();

	/// <summary>
	/// The number of floor objects handed out in the current build. Slot 0 of _listFloorObj is a
	/// null placeholder, so slots 1 to this count are the live ones.
	/// </summary>
	private int _iFloorObjCount;

	private bool _bUpdateAreaScrollInCoroution;

	private bool _bUpdateFloorScrollInCoroution;

	private bool _bRunPanelMoveEnter;

	private bool _bFirst_PanelMoveEnter;

	private bool _bFromRight_PanelMoveEnter;

	/// <summary>
	/// Set by CoProcess before the slide starts. It is cleared by PanelMoveEnterComplete, which
	/// UIEnterExitMgr receives by name as its completion callback.
	/// </summary>
	private bool _bWaitUntilPanelMoveEnterComplete;

	/// <summary>
	/// Set from outside through SetWaitUntilNewCompleteMission. It is cleared when the reward
	/// dialog is cancelled or when a successful reward reply finishes.
	/// </summary>
	private bool _bWaitUntilNewCompleteMission;

	private bool _bWaitUntilNewChapterOpen;

	private bool _bWaitUntilSuperBossMessage;

	private bool _bWaitUntilFloorOpenView;

	private bool _bWaitUntilClearFloorMsg;

	private bool _bWaitUntilClearChapterMissionMsg;

	private bool _bWaitUntilClearChapterMsg;

	private bool _bWaitUntilMaxClearShowHelperMintMsg;

	/// <summary>
	/// Raised by Init and lowered by CoProcess, either early when a chapter-open wait is pending or
	/// at its end.
	/// </summary>
	private bool _bBlockOnChangeAreaProcess;

	private UIMapFloorMgr _mapFloorMgrForClearFloor;

	private UIMapFloorMgr _mapFloorMgrForClearChapter;

	private UIMapFloorMgr _mapFloorMgrForFloorOpenView;

	public UILabel labelTitle;

	public UILabel labelPTCount;

	public GameObject goPtIconRoot;

	public UITexture[] eventImages = new UITexture[5];

	public UITexture[] texturePT = new UITexture[5];

	private void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init(null);
	}

	private void OnEnable()
	{
		if (_networkMgr != null)
		{
			// Registers RecvEvent for MainScene_EventTower replies only while the panel is
			// enabled. OnDisable registers null, so replies that arrive while the panel is hidden
			// are not handled here.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_EventTower, RecvEvent);
		}
		// OnDisable clears this global only if it still points at this instance, so another panel
		// that took the slot is left in place.
		if (P3GlobalDatas.scriptPanelEventTowerMgr != this)
		{
			P3GlobalDatas.scriptPanelEventTowerMgr = this;
		}
	}

	private void OnDisable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_EventTower, null);
		}
		if (P3GlobalDatas.scriptPanelEventTowerMgr == this)
		{
			P3GlobalDatas.scriptPanelEventTowerMgr = null;
		}
	}

	private void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	private void PanelMoveEnter(bool bFirst, bool bFromRight)
	{
		// The move list is rebuilt on every call, so objects hidden or recycled since the last
		// slide are not animated.
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnEnter(bFirst, bFromRight, base.gameObject, "PanelMoveEnterComplete");
	}

	private void PanelMoveEnterComplete()
	{
		_bWaitUntilPanelMoveEnterComplete = false;
	}

	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	/// <summary>
	/// Skips null and inactive entries, including the slot 0 placeholder. It starts at the first
	/// floor object that the scroll view's UIPanel reports as visible, then adds the active ones
	/// that follow, up to five in total. For example, if floors 1 to 3 are scrolled off and floor 4
	/// is visible, floors 4 to 8 slide.
	/// </summary>
	private void PanelAddMoveObjects()
	{
		int num = 0;
		int num2 = 5;
		foreach (GameObject item in _listFloorObj)
		{
			if (!(item == null) && item.activeSelf)
			{
				if (num == 0)
				{
					// Only the first pick is checked for visibility; once one is found, later
					// objects are added without a check.
					if (scriptScrollViewPanelFloor.gameObject.GetComponent<UIPanel>().IsVisible(item.transform.position))
					{
						scriptEnterExitMgr.AddMoveObjects(item, false);
						num++;
					}
				}
				else if (num < num2)
				{
					scriptEnterExitMgr.AddMoveObjects(item, false);
					num++;
				}
			}
		}
	}

	/// <summary>
	/// Both buttons are shown first and then hidden together only when both the RANK and the
	/// DISTRIBUTION reward lists for the noticed event are null or empty. If either list has an
	/// entry, both buttons stay visible.
	/// </summary>
	public void CheckRankReward()
	{
		P3EventDungeonRewardMgr eventDungeonRewardMgr = P3GameMgr.Instance.eventDungeonRewardMgr;
		dralelor.EventDungeonRankRewardList data = eventDungeonRewardMgr.GetData(P3GlobalDatas._currNoticeEvent, dralelor.eEventDungeonRankType.RANK);
		dralelor.EventDungeonRankRewardList data2 = eventDungeonRewardMgr.GetData(P3GlobalDatas._currNoticeEvent, dralelor.eEventDungeonRankType.DISTRIBUTION);
		if (!goRewardButton.activeSelf)
		{
			goRewardButton.SetActive(true);
		}
		if (!goRankButton.activeSelf)
		{
			goRankButton.SetActive(true);
		}
		if (data == null || data.list.Count == 0)
		{
			if (data2 == null || data2.list.Count == 0)
			{
				if (goRewardButton.activeSelf)
				{
					goRewardButton.SetActive(false);
				}
				if (goRankButton.activeSelf)
				{
					goRankButton.SetActive(false);
				}
			}
		}
	}

	public void Init()
	{
		_bIniting = true;
		_bBlockOnChangeAreaProcess = true;
		_bWaitUntilNewCompleteMission = false;
		// The panel enters from the right unless the previous main mode was already EventTower.
		_bFromRight_PanelMoveEnter = ((P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode != eMainMode.EventTower) ? true : false);
		scriptEnterExitMgr.OnEnterReady(true, _bFromRight_PanelMoveEnter);
		// Without a server, the floors are built at once from whatever the event dungeon manager
		// holds locally.
		if (P3GlobalDatas.bUseServer)
		{
			CheckRankReward();
			if (P3GlobalDatas._EventType == dralelor.eEventType.RANDOM_BOSS)
			{
				P3GlobalDatas.currTowerType = eTowerType.EventRandomGiantBoss;
				_currTowerType = eTowerType.EventRandomGiantBoss;
				// All four event types follow the same pattern. They ask the server for the floor
				// list only once per received list; the reply (case 215) ends in
				// ReceivedFloorInfo. So do the dungeon events below; any other event type leaves
				// the panel in the initing state with nothing shown.
				if (!P3GameMgr.Instance.eventDungeonMgr.IsReceviedEventFloorList())
				{
					_networkMgr.controller.ReqEventDungeonList(P3GlobalDatas._currNoticeEvent);
				}
				else
				{
					InitComplete_Server();
				}
			}
			else if (P3GlobalDatas._EventType == dralelor.eEventType.SUMMON_BOSS)
			{
				P3GlobalDatas.currTowerType = eTowerType.EventSummonGiantBoss;
				_currTowerType = eTowerType.EventSummonGiantBoss;
				if (!P3GameMgr.Instance.eventDungeonMgr.IsReceviedEventFloorList())
				{
					_networkMgr.controller.ReqEventDungeonList(P3GlobalDatas._currNoticeEvent);
				}
				else
				{
					InitComplete_Server();
				}
			}
			else if (P3GlobalDatas._EventType == dralelor.eEventType.NPC_SHOP)
			{
				P3GlobalDatas.currTowerType = eTowerType.EventNpcShop;
				_currTowerType = eTowerType.EventNpcShop;
				if (!P3GameMgr.Instance.eventDungeonMgr.IsReceviedEventFloorList())
				{
					_networkMgr.controller.ReqEventDungeonList(P3GlobalDatas._currNoticeEvent);
				}
				else
				{
					InitComplete_Server();
				}
			}
			else if (P3GlobalDatas._EventType == dralelor.eEventType.NPC_PRESENT)
			{
				P3GlobalDatas.currTowerType = eTowerType.EventNpcPresent;
				_currTowerType = eTowerType.EventNpcPresent;
				if (!P3GameMgr.Instance.eventDungeonMgr.IsReceviedEventFloorList())
				{
					_networkMgr.controller.ReqEventDungeonList(P3GlobalDatas._currNoticeEvent);
				}
				else
				{
					InitComplete_Server();
				}
			}
			// A dungeon event's floors are its Dungeon rows, entered as the tower's (UpdateDungeonInfo).
			else if (P3GlobalDatas.IsEventDungeon())
			{
				if (!P3GameMgr.Instance.eventDungeonMgr.IsReceviedEventFloorList())
				{
					_networkMgr.controller.ReqEventDungeonList(P3GlobalDatas._currNoticeEvent);
				}
				else
				{
					InitComplete_Server();
				}
			}
		}
		else
		{
			InitComplete_Client();
		}
	}

	private void InitComplete_Client()
	{
		ReceivedFloorInfo();
	}

	/// <summary>
	/// Order matters: the show index and area bounds must be computed before UpdateFloorInfos
	/// builds the floor objects, and both before the coroutines read them.
	/// </summary>
	private void ReceivedFloorInfo()
	{
		UpdateCurrentShowAreaAndFloorIndex();
		UpdateCurrentShowAreaAndFloorIndex();
		UpdateFloorInfos(_bRunPanelMoveEnter, true);
		// This runs after UpdateFloorInfos, so even if that call set up a non-first slide, the
		// CoProcess restarted below runs a first-entry slide.
		_bRunPanelMoveEnter = true;
		_bFirst_PanelMoveEnter = true;
		// Stopping by name before starting keeps a single CoProcess running and restarts its wait
		// sequence from the beginning.
		StopCoroutine("CoProcess");
		StartCoroutine("CoProcess");
		StopCoroutine("CoEventLoadImage");
		StartCoroutine("CoEventLoadImage");
		// This is cleared synchronously, before either coroutine has finished.
		_bIniting = false;
	}

	/// <summary>
	/// Toggles only slots 1 to 4 of both texture arrays; slot 0 is never touched here. The single
	/// slot equal to GetEventIndex is shown. The PT icon root is hidden for RANDOM_BOSS events and
	/// shown for any other type.
	/// </summary>
	private void EventImageActive()
	{
		for (int i = 1; i < 5; i++)
		{
			if (i == P3GameMgr.Instance.eventDungeonMgr.GetEventIndex())
			{
				eventImages[i].gameObject.SetActive(true);
				texturePT[i].gameObject.SetActive(true);
			}
			else
			{
				eventImages[i].gameObject.SetActive(false);
				texturePT[i].gameObject.SetActive(false);
			}
		}
		if (P3GameMgr.Instance.eventDungeonMgr.GetEventType() == dralelor.eEventType.RANDOM_BOSS)
		{
			if (goPtIconRoot.activeSelf)
			{
				goPtIconRoot.SetActive(false);
			}
		}
		else if (!goPtIconRoot.activeSelf)
		{
			goPtIconRoot.SetActive(true);
		}
	}

	/// <summary>
	/// A texture is downloaded only when the current texture's name differs from the file name
	/// taken from the web path and that name is not empty. The downloaded texture is then given
	/// that name, so a later run with the same image skips the download.
	/// </summary>
	private IEnumerator CoEventLoadImage()
	{
		EventImageActive();
		string strPt = string.Format(Util.NSL("소지 PT {0}"), P3GameMgr.Instance.eventDungeonMgr.GetEventPT());
		labelPTCount.text = strPt;
		yield return new WaitForEndOfFrame();
		string strImageName = string.Empty;
		string strWebName = P3GameMgr.Instance.eventDungeonMgr.GetEventImage();
		int index = P3GameMgr.Instance.eventDungeonMgr.GetEventIndex();
		WWW wwwTexture = null;
		UITexture texEvent = null;
		texEvent = eventImages[index];
		if (texEvent != null)
		{
			strImageName = Util.GetFileNameFromWebPath(strWebName);
			if (texEvent.mainTexture.name != strImageName && strImageName.Length > 0)
			{
				wwwTexture = new WWW(strWebName);
				yield return wwwTexture;
				texEvent.mainTexture = wwwTexture.texture;
				texEvent.mainTexture.name = strImageName;
			}
		}
		texEvent = texturePT[index];
		// The PT texture stays disabled while it is swapped, and it is sized to 80 by 80 before
		// being re-enabled.
		texEvent.enabled = false;
		yield return new WaitForEndOfFrame();
		string strPTName = P3GameMgr.Instance.eventDungeonMgr.GetPtImage();
		if (texEvent != null)
		{
			strImageName = Util.GetFileNameFromWebPath(strPTName);
			if (texEvent.mainTexture.name != strImageName && strImageName.Length > 0)
			{
				wwwTexture = new WWW(strPTName);
				yield return wwwTexture;
				texEvent.mainTexture = wwwTexture.texture;
				texEvent.mainTexture.name = strImageName;
			}
			texEvent.width = 80;
			texEvent.height = 80;
		}
		texEvent.enabled = true;
	}

	/// <summary>
	/// Input is blocked from the start. After two frame ends, the banner is refreshed and the slide
	/// runs if one is requested. The coroutine then waits in turn for the slide, a pending mission
	/// reward, a new chapter opening and the last-dungeon tutorial. Input is unblocked only after
	/// all of these waits have passed.
	/// </summary>
	private IEnumerator CoProcess()
	{
		PanelBorderMgr.Instance.BlockInput(true);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		P3GlobalDatas.scriptMainSceneMgr.scriptUIEventUseMgr.UpdateEventBannerInfo();
		if (_bRunPanelMoveEnter)
		{
			_bRunPanelMoveEnter = false;
			_bWaitUntilPanelMoveEnterComplete = true;
			PanelMoveEnter(_bFirst_PanelMoveEnter, _bFromRight_PanelMoveEnter);
		}
		while (_bWaitUntilPanelMoveEnterComplete)
		{
			// BlockInput is repeated every frame while the slide runs.
			PanelBorderMgr.Instance.BlockInput(true);
			yield return null;
		}
		if (_bWaitUntilNewCompleteMission)
		{
			PanelBorderMgr.Instance.BlockInput(true);
			while (_bWaitUntilNewCompleteMission)
			{
				yield return null;
			}
		}
		if (_bWaitUntilNewChapterOpen)
		{
			// A pending chapter-open wait lifts the area-change block before waiting, rather than
			// at the end.
			_bBlockOnChangeAreaProcess = false;
			PanelBorderMgr.Instance.BlockInput(true);
			while (_bWaitUntilNewChapterOpen)
			{
				yield return null;
			}
		}
		if (_bWaitUntilMaxClearShowHelperMintMsg)
		{
			PanelTutorialMgr.Instance.gameObject.SetActive(true);
			PanelTutorialMgr.Instance.Tutorial_LastDungeon(base.gameObject, "ResetMaxClearShowHelperMintMsg");
			while (_bWaitUntilMaxClearShowHelperMintMsg)
			{
				yield return null;
			}
		}
		_bBlockOnChangeAreaProcess = false;
		PanelBorderMgr.Instance.BlockInput(false);
	}

	private void InitComplete_Server()
	{
		ReceivedFloorInfo();
	}

	/// <summary>
	/// A remembered index above 0 wins. Otherwise the last played floor is used and stored for this
	/// tower type. The area comes from that Dungeon row's area_type, or is 1 when the index is not
	/// positive. For example, on a first visit with last played floor 12, the index becomes 12 and
	/// the area becomes row 12's area_type.
	/// </summary>
	private void UpdateCurrentShowAreaAndFloorIndex()
	{
		if (_aCurrentTowerFloorTableIndex[(int)_currTowerType] > 0)
		{
			_iCurrentShowFloorTableIndex = _aCurrentTowerFloorTableIndex[(int)_currTowerType];
		}
		else
		{
			_iCurrentShowFloorTableIndex = P3GameMgr.Instance.eventDungeonMgr.GetLastPlayedFloor();
			_aCurrentTowerFloorTableIndex[(int)_currTowerType] = _iCurrentShowFloorTableIndex;
		}
		if (_iCurrentShowFloorTableIndex > 0)
		{
			P3TIDungeon p3TIDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, _iCurrentShowFloorTableIndex);
			_aCurrentTowerAreaIndex[(int)_currTowerType] = p3TIDungeon.area_type;
		}
		else
		{
			_aCurrentTowerAreaIndex[(int)_currTowerType] = 1;
		}
		UpdateMinMaxFloorIndexInArea();
	}

	/// <summary>
	/// The bounds use entry 1 as the first floor and the last entry as the last floor; entry 0
	/// never sets the minimum. For example, with 5 entries the table indices are 1 to 4, and the
	/// floors come from the Dungeon rows of entries 1 and 4.
	/// </summary>
	private void UpdateMinMaxFloorIndexInArea()
	{
		_iMinFloorTableIndexInArea = int.MaxValue;
		_iMaxFloorTableIndexInArea = int.MinValue;
		_iMinFloorInArea = int.MaxValue;
		_iMaxFloorInArea = int.MinValue;
		P3TIDungeon p3TIDungeon = null;
		List<dralelor.EventDungeonInfo> eventDungeonList = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonList();
		if (eventDungeonList.Count > 2)
		{
			p3TIDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, eventDungeonList[1].dungeon_setup_index);
			_iMinFloorTableIndexInArea = 1;
			_iMinFloorInArea = p3TIDungeon.floor;
			p3TIDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, eventDungeonList[eventDungeonList.Count - 1].dungeon_setup_index);
			_iMaxFloorTableIndexInArea = eventDungeonList.Count - 1;
			_iMaxFloorInArea = p3TIDungeon.floor;
		}
	}

	/// <summary>
	/// On the first growth, slot 0 is padded with null and the template goFloorObj001 itself
	/// becomes slot 1. Later growth clones the template under the same parent. For example, a first
	/// build of three floors leaves [null, template, clone, clone].
	/// </summary>
	private GameObject GetNextFloorListObj()
	{
		_iFloorObjCount++;
		// The list grows only when the counter reaches its length, so objects from earlier builds
		// are reused and reactivated.
		if (_listFloorObj.Count <= _iFloorObjCount)
		{
			if (_iFloorObjCount == 1)
			{
				_listFloorObj.Add(null);
				_listFloorObj.Add(goFloorObj001);
			}
			else
			{
				_listFloorObj.Add(Util.AddPrefabsObject(goFloorObj001, goFloorObj001.transform.parent));
			}
		}
		if (!_listFloorObj[_iFloorObjCount].activeSelf)
		{
			_listFloorObj[_iFloorObjCount].SetActive(true);
		}
		return _listFloorObj[_iFloorObjCount];
	}

	/// <summary>
	/// UIMapFloorMgr calls this by the name given in UpdateFloorInfos. The clicked index is
	/// remembered, but the Dungeon row passed on is the manager's curEventDungeonIndex. The code
	/// continues only when ShowWarnningMessage_CantUsePVPParty returns false. It then asks the main
	/// scene to open battle ready.
	/// </summary>
	private void OnClicked_Floor(int iFloorTableIndex)
	{
		Debug.Log((object)("OnClicked_Floor : " + iFloorTableIndex));
		_aCurrentTowerFloorTableIndex[(int)_currTowerType] = iFloorTableIndex;
		_iCurrentShowFloorTableIndex = iFloorTableIndex;
		int curEventDungeonIndex = P3GameMgr.Instance.eventDungeonMgr.curEventDungeonIndex;
		P3TIDungeon p3TIDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, curEventDungeonIndex);
		if (!SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty())
		{
			// The four event tower types fill the event dungeon globals. Any other type, such as a
			// plain dungeon event, goes through UpdateDungeonInfo.
			if (_currTowerType == eTowerType.EventRandomGiantBoss || _currTowerType == eTowerType.EventSummonGiantBoss || _currTowerType == eTowerType.EventNpcShop || _currTowerType == eTowerType.EventNpcPresent)
			{
				P3GlobalDatas.currTowerType = _currTowerType;
				P3GlobalDatas._currTowerFloor = iFloorTableIndex;
				P3GlobalDatas.UpdateEventDungeonInfo(p3TIDungeon);
			}
			else
			{
				P3GlobalDatas.UpdateDungeonInfo(p3TIDungeon);
			}
			if (P3GlobalDatas.scriptMainSceneMgr != null)
			{
				P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_BattleReady", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Rebuilds the floor column from the event dungeon list in order, with one pooled object per
	/// entry, including entry 0. Each object gets a UIMapFloorMgr initialised with the entry's
	/// table index, the click callback name and its floor. Objects left over from a longer earlier
	/// build are hidden. Finally, the table is repositioned and, if asked, the scroll is reset and
	/// a non-first slide from the right is queued.
	/// </summary>
	private void UpdateFloorInfos(bool bRunPanelMoveEnter, bool bChangeScroll)
	{
		_iFloorObjCount = 0;
		_bWaitUntilFloorOpenView = false;
		_bWaitUntilClearFloorMsg = false;
		_bWaitUntilClearChapterMsg = false;
		int id_door_reward = 0;
		List<dralelor.EventDungeonInfo> eventDungeonList = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonList();
		int num = 0;
		for (int i = 0; i < eventDungeonList.Count; i++)
		{
			id_door_reward = eventDungeonList[i].dungeon_setup_index;
			num = eventDungeonList[i].floor;
			P3TIDungeon p3TIDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, id_door_reward);
			GameObject nextFloorListObj = GetNextFloorListObj();
			if (P3GlobalDatas.IsEventDungeon())
			{
				// Three-digit padding keeps the names ordered. For example, the third object on
				// floor 12 is named FloorObj003_012. Dungeon events use the table row's floor; the
				// other types use the floor from the server entry.
				nextFloorListObj.name = $"FloorObj{_iFloorObjCount:D03}_{p3TIDungeon.floor:D03}";
			}
			else
			{
				nextFloorListObj.name = $"FloorObj{_iFloorObjCount:D03}_{num:D03}";
			}
			nextFloorListObj.GetComponent<UIMapFloorMgr>().Init(id_door_reward, base.gameObject, "OnClicked_Floor", null, null, num);
		}
		if (_bWaitUntilFloorOpenView && _mapFloorMgrForFloorOpenView != null)
		{
			_mapFloorMgrForFloorOpenView.UpdateEnterButtonInfo(false);
		}
		// The loop starts after the last used slot, so slot 0 is never touched. For example, with
		// 8 pooled objects and 5 used, slots 6 to 8 are hidden.
		for (int j = _iFloorObjCount + 1; j < _listFloorObj.Count; j++)
		{
			_listFloorObj[j].name = $"FloorObj{j:D03}_empty";
			_listFloorObj[j].SetActive(false);
		}
		// Repositioning runs after the active set changes, so the table lays out only the shown
		// floors.
		scriptUITableFloor.Reposition();
		if (bChangeScroll)
		{
			scriptScrollViewPanelFloor.ResetPosition();
			_bUpdateFloorScrollInCoroution = true;
		}
		if (bRunPanelMoveEnter)
		{
			_bRunPanelMoveEnter = true;
			_bFirst_PanelMoveEnter = false;
			_bFromRight_PanelMoveEnter = true;
			StopCoroutine("CoProcess");
			StartCoroutine("CoProcess");
		}
	}

	/// <summary>
	/// The clicked index is stored as the tower's current index, because OnClicked_MissionRewardOk
	/// and the 233 reply both use it as the mission key. The dialog opens only for a mission that
	/// exists, is complete and has not yet been rewarded.
	/// </summary>
	private void OnClicked_MissionReward(int iFloorTableIndex)
	{
		_aCurrentTowerFloorTableIndex[(int)_currTowerType] = iFloorTableIndex;
		P3EventFloorClearMission p3EventFloorClearMission = null;
		p3EventFloorClearMission = P3GameMgr.Instance.eventDungeonMgr.GetEventFloorClearMission(_aCurrentTowerFloorTableIndex[(int)_currTowerType]);
		if (p3EventFloorClearMission != null && p3EventFloorClearMission.IsComplete() && !p3EventFloorClearMission.IsRewardRecevied())
		{
			_SMMgr.ShowEventFloorMissionRewardMessage(p3EventFloorClearMission, base.gameObject, "OnClicked_MissionRewardOk", "OnClicked_MissionRewardCancel");
		}
	}

	private void OnClicked_MissionRewardCancel()
	{
		_SMMgr.CloseMessage();
		SetWaitUntilNewCompleteMission(false);
	}

	private void OnClicked_MissionRewardOk()
	{
		_SMMgr.CloseMessage();
		// Without a server nothing is sent. The mission wait flag is cleared only by cancel or by
		// a successful reply.
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqEventDungeonMissionReward(_aCurrentTowerFloorTableIndex[(int)_currTowerType]);
		}
	}

	/// <summary>
	/// Floors are refreshed without a slide or scroll reset, so the view stays in place. The
	/// mission wait is then released so that CoProcess can continue.
	/// </summary>
	private void MissionRewardComplete()
	{
		UpdateFloorInfos(false, false);
		SetWaitUntilNewCompleteMission(false);
	}

	public void OnClicked_ViewReward()
	{
		if (P3GlobalDatas.scriptMainSceneMgr != null)
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_EventDungeonReward", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnClicked_ViewRank()
	{
		if (P3GlobalDatas.scriptMainSceneMgr != null)
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_EventDungeonRank", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetWaitUntilNewCompleteMission(bool bWait)
	{
		_bWaitUntilNewCompleteMission = bWait;
	}

	/// <summary>
	/// Parameters[1] holds the protobuf payload bytes and Parameters[2] holds the response code.
	/// Code 233 is the mission reward reply, 215 is the floor list reply, and any other code is
	/// only logged.
	/// </summary>
	public void RecvEvent(OperationResponse response)
	{
		MemoryStream reqMemoryStream = new MemoryStream((byte[])response.Parameters[1]);
		switch ((int)response.Parameters[2])
		{
		case 233:
		{
			dralelor.ResEventDungeonMissionReward resEventDungeonMissionReward = P3ProtoBufSerializer.Deserialize<dralelor.ResEventDungeonMissionReward>(reqMemoryStream);
			Debug.Log("RES_EVENT_DUNGEON_MISSION_REWARD result =[" + resEventDungeonMissionReward.result + "]");
			if (resEventDungeonMissionReward.result == dralelor.ResEventDungeonMissionReward.ResultCode.SUCCESS)
			{
				// Marks the reward as received for the index stored when the reward was requested.
				P3GameMgr.Instance.eventDungeonMgr.RewardRecvComplete(_aCurrentTowerFloorTableIndex[(int)_currTowerType]);
				// Records whether any part of the reward was sent to the mailbox instead of
				// granted directly.
				bool flag = false;
				// The client overwrites its totals with the server's current values rather than
				// adding the gains.
				if (resEventDungeonMissionReward.gainGold > 0)
				{
					P3GameMgr.Instance.iGold = resEventDungeonMissionReward.currentGold;
					P3GlobalDatas.UpdateGold();
				}
				if (resEventDungeonMissionReward.gainCash > 0)
				{
					P3GameMgr.Instance.iJewel = resEventDungeonMissionReward.currentCash;
					P3GlobalDatas.UpdateJewel();
				}
				if (resEventDungeonMissionReward.hero.Count > 0)
				{
					for (int i = 0; i < resEventDungeonMissionReward.hero.Count; i++)
					{
						if (resEventDungeonMissionReward.hero[i] != null)
						{
							P3GameMgr.Instance.NProc_Character(resEventDungeonMissionReward.hero[i], true);
						}
					}
					// When heroes went to the mailbox, the new-character count is not refreshed
					// here.
					if (resEventDungeonMissionReward.post_hero_count > 0)
					{
						flag = true;
					}
					else
					{
						P3GlobalDatas.UpdateNewCharacterCount();
					}
				}
				if (resEventDungeonMissionReward.reward_item.Count > 0)
				{
					for (int j = 0; j < resEventDungeonMissionReward.reward_item.Count; j++)
					{
						if (resEventDungeonMissionReward.reward_item[j] != null)
						{
							P3GameMgr.Instance.invenMgr.NProc_AddItem(resEventDungeonMissionReward.reward_item[j]);
						}
					}
					if (resEventDungeonMissionReward.post_item_count > 0)
					{
						flag = true;
					}
				}
				for (int k = 1; k < 7; k++)
				{
					if (resEventDungeonMissionReward.gainElement[k] > 0)
					{
						P3GameMgr.Instance.aElements[k] = resEventDungeonMissionReward.currentElement[k];
						break;
					}
				}
				// Material slots 1 to 10 are checked, and each slot with a positive gain takes the
				// server's current total.
				for (int l = 1; l < 11; l++)
				{
					if (resEventDungeonMissionReward.gainMaterial[l] > 0)
					{
						P3GameMgr.Instance.aMaterials[l] = resEventDungeonMissionReward.currentMaterial[l];
					}
				}
				if (resEventDungeonMissionReward.post_summon_stone_count > 0)
				{
					flag = true;
				}
				for (int m = 1; m <= 6; m++)
				{
					if (resEventDungeonMissionReward.gain_enchant_stone[m] > 0)
					{
						P3GameMgr.Instance.aHeroEnchantStones[m] = resEventDungeonMissionReward.current_enchant_stone[m];
					}
				}
				// A single mailbox notice is shown however many reward kinds were posted.
				if (flag)
				{
					SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림"), Util.NSL("보상이 우편으로 발송되었습니다. 우편함을 확인해주세요."), SystemMsgMgr.Instance.gameObject, "CloseMessage");
				}
				// This runs after all the totals are updated, so the rebuilt floor views reflect
				// the received reward.
				MissionRewardComplete();
			}
			else
			{
				// Known failure codes map to a detail message; any other code leaves the detail
				// text empty.
				string text = string.Empty;
				if (resEventDungeonMissionReward.result == dralelor.ResEventDungeonMissionReward.ResultCode.FAIL)
				{
					text = Util.NSL("알려지지 않은 문제가 발생했습니다.");
				}
				else if (resEventDungeonMissionReward.result == dralelor.ResEventDungeonMissionReward.ResultCode.FAIL_NOT_FOUND_DATA)
				{
					text = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
				}
				else if (resEventDungeonMissionReward.result == dralelor.ResEventDungeonMissionReward.ResultCode.FAIL_NOT_COMPLETE_MISSION)
				{
					text = Util.NSL("완료되지 않은 미션입니다.");
				}
				else if (resEventDungeonMissionReward.result == dralelor.ResEventDungeonMissionReward.ResultCode.FAIL_ALREADY_RECEIVED_REWARD)
				{
					text = Util.NSL("이미 받은 보상입니다.");
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("이벤트 층미션 보상 요청 실패"), text, false);
			}
			break;
		}
		case 215:
		{
			dralelor.ResEventDungeonList resEventDungeonList = P3ProtoBufSerializer.Deserialize<dralelor.ResEventDungeonList>(reqMemoryStream);
			Debug.Log("RES_EVENT_DUNGEON_LIST result =[" + resEventDungeonList.result + "]");
			if (resEventDungeonList.result == dralelor.ResEventDungeonList.ResultCode.SUCCESS)
			{
				P3GameMgr.Instance.eventDungeonMgr.SetEventDungeonGiantBossInfo(resEventDungeonList.giant_boss_info);
				int num = 1;
				P3GameMgr.Instance.eventDungeonMgr.AddEventDungeonList(resEventDungeonList.event_sn, resEventDungeonList.dungeon_list);
				if (resEventDungeonList.npc_list != null)
				{
					P3GameMgr.Instance.eventDungeonMgr.AddEventNpcInfo(resEventDungeonList.event_sn, resEventDungeonList.npc_list);
				}
				// Each returned dungeon at or below the highest cleared floor gets its clear flags
				// set, and floor_info is applied when it is present. For example, with a maximum
				// of 7, floors 1 to 7 are flagged and floor 8 is not.
				num = P3GameMgr.Instance.eventDungeonMgr.GetEventCleardMaxFloor();
				foreach (dralelor.EventDungeonInfo dungeon in resEventDungeonList.dungeon_list)
				{
					P3EventFloorClearMission eventFloorClearMission = P3GameMgr.Instance.eventDungeonMgr.GetEventFloorClearMission(dungeon.floor);
					if (eventFloorClearMission != null)
					{
						if (dungeon.floor_info != null)
						{
							eventFloorClearMission.NProc_SetInfo(dungeon.floor_info, dungeon.floor);
						}
						if (dungeon.floor <= num)
						{
							P3GameMgr.Instance.eventDungeonMgr.SetEventFloorClearFlags(dungeon.floor);
						}
					}
				}
				// The list is marked as received before the build, so the next Init skips the
				// request and goes straight to InitComplete_Server.
				P3GameMgr.Instance.eventDungeonMgr.SetReceviedEventFloorList(resEventDungeonList.event_sn);
				ReceivedFloorInfo();
			}
			else
			{
				// On failure only an error message is shown. ReceivedFloorInfo is not called, so
				// no floors are built and _bIniting stays true.
				string text2 = string.Empty;
				if (resEventDungeonList.result == dralelor.ResEventDungeonList.ResultCode.FAIL)
				{
					text2 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
				}
				else if (resEventDungeonList.result == dralelor.ResEventDungeonList.ResultCode.FAIL_NOT_FOUND_DATA)
				{
					text2 = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
				}
				else if (resEventDungeonList.result == dralelor.ResEventDungeonList.ResultCode.FAIL_NOT_COMPLETE_MISSION)
				{
					text2 = Util.NSL("완료되지 않은 미션입니다.");
				}
				else if (resEventDungeonList.result == dralelor.ResEventDungeonList.ResultCode.FAIL_ALREADY_RECEIVED_REWARD)
				{
					text2 = Util.NSL("이미 받은 보상입니다.");
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("이벤트 층 실패"), text2, false);
			}
			break;
		}
		default:
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[2] + "]");
			break;
		}
	}
}
