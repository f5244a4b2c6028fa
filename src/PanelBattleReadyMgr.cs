/*
 * Drives the pre-battle screen, where the player reviews the enemy lineup and edits the current
 * party before entering a dungeon, wave, giant boss or event floor. Init must run first: it picks
 * the data source by P3GlobalDatas.currTowerType and caches the entry cost, element and background
 * keys. It then fills the enemy area, the four party slots, the assist slot, the scrollable hero
 * list and the cost buttons. Party edits either send a full ReqSetParty with every slot serial and
 * formation flag when P3GlobalDatas.bUseServer is set, or change the local party and refresh
 * through ChangePartyMemberComplete. OnClicked_BattleGo runs a chain of checks and hands off to
 * ProcGo_Complete, which charges the cost and switches scene.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Assets.Handlers;
using ExitGames.Client.Photon;


public class PanelBattleReadyMgr : MonoBehaviour
{
	public GameObject					goButtonClose;
	public UIEnterExitMgr				scriptEnterExitMgr;

	public UILabel						labelTitle;
	public UISprite						spriteElement;
	public UILabel						labelFloor;

	public GameObject					goMobPartyRoot;
	public UISprite						spriteMobBG;
	public GameObject					goMobHeroCardRoot;
	public UIGiantBossIconMgr			scriptUIGiantBossIconMgr;
	public GameObject					goMobLevelAndGradeRoot;
	public UILabel						labelMobLevel;
	public UISprite						spriteUpElement;
	public UILabel						labelUpRate;
	public UISprite						spriteDownElement;
	public UILabel						labelDownRate;
	public UISprite						spriteEnemyBossIcon;
	public UILabel						labelPartyIndex;

	/// <summary>
	/// Enemy cards are filled from index 1 upward by UpdateEnemyPartyInfo, so index 0 stays unused
	/// and up to five monsters fit. Entries start null and are created from the prefab pool on
	/// first use.
	/// </summary>
	public UIHeroCard01Mgr			[]	aScriptMobHeroCard = new UIHeroCard01Mgr[6];
	/// <summary>
	/// Grade markers are read from index 1 to Length-1, so six markers are available; index 0 is
	/// never touched by UpdateEnemyBossInfo.
	/// </summary>
	public GameObject				[]	aGoMobGrade = new GameObject[7];

	/// <summary>
	/// Only indices 1, 2 and 3 are written, with the summed HP, attack and defense from
	/// UpdatePartyStatInfo.
	/// </summary>
	public UILabel					[]	aLabelPartyStat = new UILabel[8];
	/// <summary>
	/// Party slot arrays use indices 1 to 4, matching the 1-based aMembers slots of the party
	/// manager; index 0 is left empty.
	/// </summary>
	public GameObject				[]	aGoHeroCardSlot = new GameObject[5];
	public UIHeroCard01Mgr			[]	aScriptHeroCard = new UIHeroCard01Mgr[5];
	public UIButton					[]	aButtonHeroCard = new UIButton[5];
	public UIButton					[]	aButtonRemove = new UIButton[5];
	public UIHeroCard01Mgr				scriptAssistHeroCard;
	public UIButton						buttonAssistHeroCard;
	public UIButton						buttonAssistRemove;

	public UISortButtonListMgr2			scriptSortButtonListMgr;

	public UIScrollViewInfinite			scriptScrollViewInfinite;
	public UILabel						labelListMessage;

	public GameObject					goButtonsRoot;

	public GameObject					goButtonGo;
	public UISprite						spriteButtonNeedIcon;
	public UILabel						labelButtonNeed;

	public GameObject					goButtonsForWave;
	public UILabel						labelWaveTryCount;

	public GameObject					goButtonsForGianBossRoot;
	public UIButton						buttonOkForGiantBoss;
	public UILabel						labelLeftTime;


	private P3NetworkMgr				_networkMgr = null;
	private SystemMsgMgr				_SMMgr = null;

	private P3TIDungeon					_tiDungeon = null;
	private P3WaveDungeonMgr			_waveDungeonMgr = null;
	private P3GaintBossMgr				_giantBossMgr = null;

	/// <summary>
	/// Entry cost shown on the Go button and charged in ProcGo_Complete. For EventGiant it holds
	/// the selected BP amount instead of DP.
	/// </summary>
	private int							_iNeedDP = 0;
	/// <summary>
	/// Dungeon element, used to filter the hero list for Element towers, to tint hero cards up or
	/// down, and to pick the advantage icons.
	/// </summary>
	private eElement					_towerElement;
	/// <summary>
	/// Feeds the day-based background name in UpdateEnemyBG. The giant boss branches of Init fill
	/// it from element_type.
	/// </summary>
	private int							_iWeek;
	private int							_iAreaType;

	/// <summary>
	/// Loop flag for CoProcTime. UpdateLeftTime clears it once the season has expired, which ends
	/// the coroutine.
	/// </summary>
	private bool						_bUpdateLeftTime = false;

	private P3PartyMgr					_partyMgr = null;
	/// <summary>
	/// Slot that a hero picked from the list will fill. UpdateCurrentPartySlotIndex sets it to the
	/// first empty slot, or 0 when all four are filled; OnClicked_Change1Party1Slot forces it to 1.
	/// </summary>
	private int							_iCurrPartySlotIndex;
	/// <summary>
	/// Backing data for the infinite scroll view. CallbackAddHeroContent reads it by item index, so
	/// it must not change between Init of the view and the callbacks.
	/// </summary>
	private List<P3Character>			_listHeros = new List<P3Character>();
	
	
	// Unity Cycle Methods ---------------------------------------------
	void Awake()
	{
		// Init ----------
		_networkMgr = P3NetworkMgr.Instance;
		// Caches the singletons once. Awake runs before OnEnable, so _networkMgr is already set
		// when OnEnable registers the handler.
		_SMMgr = SystemMsgMgr.Instance.Init(null);
	}

	void OnEnable()
	{
		// Init var ----------
		if (_networkMgr != null)
		{
			// Routes responses for the battle-ready network object to RecvEvent while the panel is
			// active.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_BattleReady, new P3NetworkServerResponseHandler.PacketFunc(this.RecvEvent));
		}

		// Publishes this panel through the global reference so other code can reach it; the check
		// avoids rewriting an identical value.
		if (P3GlobalDatas.scriptPanelBattleReadyMgr != this)
		{
			P3GlobalDatas.scriptPanelBattleReadyMgr = this;
		}
	}

	void OnDisable()
	{
		// Free var ----------
		if(_networkMgr != null)
		{
			// Unregisters the handler so responses no longer reach a disabled panel.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_BattleReady, null);
		}

		// Clears the global reference only if it still points here, so a newer panel that has
		// already taken over is left alone.
		if (P3GlobalDatas.scriptPanelBattleReadyMgr == this)
		{
			P3GlobalDatas.scriptPanelBattleReadyMgr = null;
		}

		// Returns every pooled hero card in the scroll view through CallbackRemoveHeroContent.
		ClearAllListContents();
	}

	/// <summary>
	/// Click target for list cards of heroes already in the party, so tapping them does nothing.
	/// </summary>
	void	OnClicked_Empty()
	{

	}
	
	public void OnClicked_Back()
	{
		// During the tower-clear tutorials the back button is blocked with a message, and the
		// player stays on this screen.
		if (PanelTutorialMgr.isRunning == true)
		{
			if (PanelTutorialMgr.currTutorialType == eTutorialType.EliteTower1_Clear || PanelTutorialMgr.currTutorialType == eTutorialType.WeekTower1_Clear)
			{
				_SMMgr.ShowMessage(Util.NSL("튜토리얼 중"), Util.NSL("튜토리얼 중입니다. 던전을 탐험해보세요."), _SMMgr.gameObject, "CloseMessage");
				return;
			}
		}

		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
	}

	public void OnClicked_ClosePanel()
	{
		P3GlobalDatas.PanelCloseAfterAction();
	}

	/// <summary>
	/// Callback handed to the sort button list in Init; rebuilding the list applies the new order.
	/// </summary>
	void	OnClicked_SortButton()
	{
		UpdateListContents();
	}

	/// <summary>
	/// A tap on a filled party card behaves like its remove button.
	/// </summary>
	void	OnClicked_Hero1()
	{
		Proc_ClickHero(1);
	}

	void	OnClicked_Hero2()
	{
		Proc_ClickHero(2);
	}

	void	OnClicked_Hero3()
	{
		Proc_ClickHero(3);
	}

	void	OnClicked_Hero4()
	{
		Proc_ClickHero(4);
	}

	void	Proc_ClickHero(int iPartySlotIndex)
	{
		Proc_ClickRemoveHero(iPartySlotIndex);
	}

	void	OnClicked_Assist()
	{
		if (P3GlobalDatas.scriptMainSceneMgr != null)
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Assist", SendMessageOptions.DontRequireReceiver);
		}
	}


	public	void	OnClicked_RemoveHero1()
	{
		Proc_ClickRemoveHero(1);
	}

	public	void	OnClicked_RemoveHero2()
	{
		Proc_ClickRemoveHero(2);
	}

	public	void	OnClicked_RemoveHero3()
	{
		Proc_ClickRemoveHero(3);
	}

	public	void	OnClicked_RemoveHero4()
	{
		Proc_ClickRemoveHero(4);
	}

	void	Proc_ClickRemoveHero(int iPartySlotIndex)
	{
		Debug.Log("Proc_ClickRemoveHero : " + iPartySlotIndex);

		// An empty slot has nothing to remove, so the click is ignored.
		if (_partyMgr.aMembers[iPartySlotIndex] == null)
		{
			return;
		}

		// The first slot of party 1 can only be replaced. The dialog's confirm path runs
		// OnClicked_Change1Party1Slot instead of removing the hero.
		if (_partyMgr.iPartyIndex == 1 && iPartySlotIndex == 1)
		{
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("1번 파티의 첫번째 슬롯 멤버는 파티에서 제거할 수 없고, 교체만 가능합니다.\n\n교체하시겠습니까?"), gameObject, "OnClicked_Change1Party1Slot", "OnClicked_CloseMessage");
			return;
		}

		// Server mode sends the whole party, with the chosen slot's serial set to 0 to remove it.
		// Each formation flag maps true to 1 and false to 2. Example: removing slot 3 sends the
		// serials of slots 1, 2 and 4 plus 0 for slot 3. No local refresh happens in this branch.
		if (P3GlobalDatas.bUseServer == true)
		{
// 지금은 그냥 예전 방식대로 파티 set
			_networkMgr.controller.ReqSetParty(_partyMgr.iPartyIndex
					, iPartySlotIndex == 1 ? 0 : _partyMgr.aMemberSNs[1]
					, iPartySlotIndex == 2 ? 0 : _partyMgr.aMemberSNs[2]
					, iPartySlotIndex == 3 ? 0 : _partyMgr.aMemberSNs[3]
					, iPartySlotIndex == 4 ? 0 : _partyMgr.aMemberSNs[4]
					, _partyMgr.Formation[1] == true ? 1 : 2
					, _partyMgr.Formation[2] == true ? 1 : 2
					, _partyMgr.Formation[3] == true ? 1 : 2
					, _partyMgr.Formation[4] == true ? 1 : 2);
		}
		else
		{
			// Update party mgr.
			P3GameMgr.Instance.partyListMgr.currentPartyMgr.RemoveMemberBySlotIndex(iPartySlotIndex);
			// Offline mode edits the party manager directly, then refreshes globals, slots and the
			// list.
			ChangePartyMemberComplete();
		}
	}

	/// <summary>
	/// Confirm handler of the first-slot swap dialog. It marks slot 1 and its current hero as the
	/// selection, then asks the main scene to open hero selection for the party.
	/// </summary>
	void	OnClicked_Change1Party1Slot()
	{
		_SMMgr.CloseMessage();
		_iCurrPartySlotIndex = 1;
		P3GlobalDatas.currSelectedCharacter = _partyMgr.aMembers[1];
		P3GlobalDatas.currSelectedPartyMemberSlotIndex = 1;
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_HeroSelect_Party", SendMessageOptions.DontRequireReceiver);
	}

	void	OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	/// <summary>
	/// With no assist set, the remove button acts as a pick button and opens assist selection.
	/// Otherwise it clears the assist and redraws the assist slot.
	/// </summary>
	public	void	OnClicked_RemoveAssist()
	{
		if (P3GlobalDatas.currAssist == null)
		{
			OnClicked_Assist();
			return;
		}

		P3GlobalDatas.currAssist = null;
		UpdateAssistInfo();
	}

	/// <summary>
	/// Click target for list cards of heroes who are not in the party. It needs a selected
	/// character and a free slot (_iCurrPartySlotIndex &gt; 0), and it refuses a hero whose job
	/// already appears in the party.
	/// </summary>
	void	OnClicked_HeroCard()
	{
		if (P3GlobalDatas.currSelectedCharacter == null)
		{
			return;
		}

		Debug.Log("OnClicked_HeroCard : Slot" + _iCurrPartySlotIndex + " : " + P3GlobalDatas.currSelectedCharacter.tiCharacter.NSL_name());

		if (_iCurrPartySlotIndex == 0)
		{
			return;
		}

		P3Character target;
		target = P3GlobalDatas.currSelectedCharacter;

		// A result above 0 means another member already holds this job, so the hero cannot join.
		if (_partyMgr.GetMemberSlotNumberByJobIndex(target.iJobIndex) > 0)
		{
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("파티에 같은 직업의 영웅을 여러명 참가시킬 수 없습니다."), _SMMgr.gameObject, "CloseMessage");
			return;
		}

		ProcChangePartyMember();
	}

	/// <summary>
	/// Puts P3GlobalDatas.currSelectedCharacter into _iCurrPartySlotIndex. It closes any open
	/// message first because it can be reached after a dialog.
	/// </summary>
	void	ProcChangePartyMember()
	{
		_SMMgr.CloseMessage();

		P3Character target;
		target = P3GlobalDatas.currSelectedCharacter;

		// In server mode the target's serial replaces the chosen slot and the other slots keep
		// their current serials. Example: with _iCurrPartySlotIndex 2, slot 2 carries target.iSN
		// and slots 1, 3 and 4 carry aMemberSNs. Formation flags are encoded as in the remove
		// request.
		if (P3GlobalDatas.bUseServer == true)
		{
// 지금은 그냥 예전 방식대로 파티 set
			_networkMgr.controller.ReqSetParty(_partyMgr.iPartyIndex
					, _iCurrPartySlotIndex == 1 ? target.iSN : (_iCurrPartySlotIndex == 1 ? 0 : _partyMgr.aMemberSNs[1])
					, _iCurrPartySlotIndex == 2 ? target.iSN : (_iCurrPartySlotIndex == 2 ? 0 : _partyMgr.aMemberSNs[2])
					, _iCurrPartySlotIndex == 3 ? target.iSN : (_iCurrPartySlotIndex == 3 ? 0 : _partyMgr.aMemberSNs[3])
					, _iCurrPartySlotIndex == 4 ? target.iSN : (_iCurrPartySlotIndex == 4 ? 0 : _partyMgr.aMemberSNs[4])
					, _partyMgr.Formation[1] == true ? 1 : 2
					, _partyMgr.Formation[2] == true ? 1 : 2
					, _partyMgr.Formation[3] == true ? 1 : 2
					, _partyMgr.Formation[4] == true ? 1 : 2);
		}
		else
		{
			// Update party mgr.
			P3GameMgr.Instance.partyListMgr.currentPartyMgr.UpdateMember(_iCurrPartySlotIndex, target);
			ChangePartyMemberComplete();
		}
	}

	/// <summary>
	/// Common refresh after a local party change. P3GlobalDatas.UpdateParty runs first so the slot
	/// redraw and list graying read the updated party.
	/// </summary>
	void	ChangePartyMemberComplete()
	{
		P3GlobalDatas.UpdateParty();

		UpdatePartyInfo();
		UpdateListContents();
	}
	
	// To Battle
	public	void	OnClicked_BattleGo()
	{
		// Checks run in order and each one stops the launch: input lock, PVP party warning, empty
		// party, then the cost check. EventGiant compares the cost against BP and other towers
		// against DP; each warning call returns true when it blocks.
		if (PanelBorderMgr.Instance.IsInputAble() == false)
		{
			return;
		}

		if(SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty() == true)
		{
			return;
		}

		if(SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty() == true)
		{
			return;
		}

		if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
		{
			if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughBP(_iNeedDP, true) == true)
			{
				return;
			}
		}
		else
		{
			if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughDP(_iNeedDP, true) == true)
			{
				return;
			}
		}

		// Element towers admit only heroes that share the tower element. Empty slots are skipped,
		// and the first mismatch stops the launch with a message.
		if (P3GlobalDatas.currTowerType == eTowerType.Element)
		{
			for (int i = 1; i <= 4; i++)
			{
				if (_partyMgr.aMembers[i] == null)
					continue;

				if ((int)(_partyMgr.aMembers[i].tiCharacter.element_type) != (int)_towerElement)
				{
					_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("정수 던전은 던전과 같은 속성의 영웅만 입장할 수 있습니다."), _SMMgr.gameObject, "CloseMessage");
					return;
				}
			}
		}

		ProcGo_Complete();
	}

	/// <summary>
	/// Confirm handler for starting without an assist. It closes the message and runs the same
	/// completion path as the Go button.
	/// </summary>
	void	OnClicked_NoAssistOk()
	{
		// 용병 없이 던전 시작
		SystemMsgMgr.Instance.CloseMessage();

		ProcGo_Complete();
	}

	void	OnClicked_NoAssistCancel()
	{
		SystemMsgMgr.Instance.CloseMessage();
	}

	void	ProcGo_Complete()
	{
		// During these tutorials nothing is charged. The empty branch skips both the gain popup
		// and the local deduction.
		if (PanelTutorialMgr.isRunning == true &&
		    (PanelTutorialMgr.currTutorialType == eTutorialType.Scenario3_Clear ||
			 PanelTutorialMgr.currTutorialType == eTutorialType.EliteTower1_Clear ||
			 PanelTutorialMgr.currTutorialType == eTutorialType.WeekTower1_Clear)) //첫튜토에서 DP차감 안 시킴
		{

		}
		else
		{
			if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
			{
				// Shows the cost as a negative gain at the Go button. The local BP is lowered only
				// offline, so in server mode the balance is left to other code.
				P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconBP, -_iNeedDP, goButtonGo.transform, 0);

				if (P3GlobalDatas.bUseServer == false)
					P3GameMgr.Instance.UpdateBP(P3GameMgr.Instance.iBP - _iNeedDP);
			}
			else
			{
				P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconDP, -_iNeedDP, goButtonGo.transform, 0);

				if (P3GlobalDatas.bUseServer == false)
					P3GameMgr.Instance.UpdateDP(P3GameMgr.Instance.iDP - _iNeedDP);
			}
		}

		// Chooses the battle scene type and scene by tower type. All four event types record the
		// last played floor with the event dungeon manager and use the tactics scene.
		switch (P3GlobalDatas.currTowerType)
		{
		case eTowerType.Wave:
			P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eWave;
			PanelBorderMgr.Instance.ChangeScene("WaveScene", false);
			break;
		case eTowerType.GaintBoss:
			P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eGiantBoss;
			PanelBorderMgr.Instance.ChangeScene("GaintBossScene", false);
			break;
		case eTowerType.EventRandomGiantBoss:
			{
				P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.EventRandomGiantBoss;
				P3GameMgr.Instance.eventDungeonMgr.SetLastPlayedFloor(P3GlobalDatas._currTowerFloor);
				PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene", false);
			}
			break;
		case eTowerType.EventSummonGiantBoss:
			{
				P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.EventSummonGiantBoss;
				P3GameMgr.Instance.eventDungeonMgr.SetLastPlayedFloor(P3GlobalDatas._currTowerFloor);
				PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene", false);
			}
			break;
		case eTowerType.EventNpcShop:
			{
				P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.EventNpcBuy;
				P3GameMgr.Instance.eventDungeonMgr.SetLastPlayedFloor(P3GlobalDatas._currTowerFloor);
				PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene", false);
			}
			break;
		case eTowerType.EventNpcPresent:
			{
				P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.EventNpcPresent;
				P3GameMgr.Instance.eventDungeonMgr.SetLastPlayedFloor(P3GlobalDatas._currTowerFloor);
				PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene", false);
			}
			break;
		case eTowerType.EventGiant:
			P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eGiantBoss;
			PanelBorderMgr.Instance.ChangeScene("GaintBossScene", false);
			break;
		// Normal towers store the dungeon table index in aLastPlayedFloorTableIndex, using the
		// tower type's integer value as the index.
		default:
			P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
			P3GameMgr.Instance.aLastPlayedFloorTableIndex[(int)P3GlobalDatas.currTowerType] = P3GlobalDatas.currTowerDungeonTableIndex;
			PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene", false);
			break;
		}
	}
	


	/// <summary>
	/// Init.
	/// </summary>
	public void	Init()
	{
		// Starts from the DP icon at 30x40 on every call. EventGiant then swaps to the BP icon at
		// 40x40, so a later non-event Init restores the DP look. MakePixelPerfect runs before the
		// explicit size, and the explicit size wins.
		spriteButtonNeedIcon.spriteName = "Icon_DP01";
		spriteButtonNeedIcon.MakePixelPerfect();
		spriteButtonNeedIcon.width = 30;
		spriteButtonNeedIcon.height = 40;

		// Each tower type reads its data from a different source and leaves the other two source
		// fields null. Wave and GaintBoss cost 0, EventGiant costs the selected BP, and the
		// default case costs the dungeon table's dp.
		switch (P3GlobalDatas.currTowerType)
		{
		case eTowerType.Wave:
			{
				_tiDungeon = null;
				_waveDungeonMgr = P3GameMgr.Instance.waveDungeonMgr;
				_giantBossMgr = null;

				// Resets the wave dungeon manager before its table data is read for this screen.
				_waveDungeonMgr.Reset();

				_iNeedDP = 0;

				// 던전 정보 적용.
				_towerElement = (eElement)_waveDungeonMgr.tiWaveDungeon.element_type;
				_iWeek = _waveDungeonMgr.tiWaveDungeon.week;
				_iAreaType = _waveDungeonMgr.tiWaveDungeon.area_type;

				labelTitle.text = _waveDungeonMgr.tiWaveDungeon.NSL_scenario_name();
				labelFloor.text = _waveDungeonMgr.tiWaveDungeon.floor.ToString();
			}
			break;
		case eTowerType.GaintBoss:
			{
				_tiDungeon = null;
				_waveDungeonMgr = null;
				_giantBossMgr = P3GameMgr.Instance.gaintBossMgr;

				// The giant boss icon may be missing from the panel; UpdateEnemyInfoForGiantBoss
				// later uses it without a null check.
				if(scriptUIGiantBossIconMgr != null)
				{
					scriptUIGiantBossIconMgr.Init(_giantBossMgr);
					scriptUIGiantBossIconMgr.InitPanel();
				}

				_iNeedDP = 0;

				// 던전 정보 적용.
				_towerElement = (eElement)_giantBossMgr.tiDungeonGaintBoss.element_type;
				_iWeek = _giantBossMgr.tiDungeonGaintBoss.element_type;
				_iAreaType = 0;

				labelTitle.text = _giantBossMgr.tiBossMonster.NSL_name();
				labelFloor.text = "";
			}
			break;
		case eTowerType.EventGiant:
			{
				_tiDungeon = null;
				_waveDungeonMgr = null;
				_giantBossMgr = P3GameMgr.Instance.eventgiantBossMgr;

				if(scriptUIGiantBossIconMgr != null)
				{
					scriptUIGiantBossIconMgr.Init(_giantBossMgr);
					scriptUIGiantBossIconMgr.InitPanel();
				}

				_iNeedDP = (int)_giantBossMgr._curSelectBP;
				
				// 던전 정보 적용.
				_towerElement = (eElement)_giantBossMgr.tiDungeonGaintBoss.element_type;
				_iWeek = _giantBossMgr.tiDungeonGaintBoss.element_type;
				_iAreaType = 0;
				
				labelTitle.text = _giantBossMgr.tiBossMonster.NSL_name();
				labelFloor.text = "";

				spriteButtonNeedIcon.spriteName = "Icon_BP01";

				spriteButtonNeedIcon.width = 40;
				spriteButtonNeedIcon.height = 40;
			}
			break;
		default:
			{
				_tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, P3GlobalDatas.currTowerDungeonTableIndex);
				_waveDungeonMgr = null;
				_giantBossMgr = null;

				_iNeedDP = _tiDungeon.dp;

				// 던전 정보 적용.
				_towerElement = (eElement)_tiDungeon.element_type;
				_iWeek = _tiDungeon.week;
				_iAreaType = _tiDungeon.area_type;

				// Event dungeons override the table cost, title and floor with values from the
				// event dungeon manager for the current floor.
				if (P3GlobalDatas.IsEventDungeon() == true)
				{
					_iNeedDP = P3GameMgr.Instance.eventDungeonMgr.GetNeedDP(P3GlobalDatas._currTowerFloor);

					labelTitle.text = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonFloorName(P3GlobalDatas._currTowerFloor);
					labelFloor.text = P3GlobalDatas._currTowerFloor.ToString();
				}
				else
				{
					labelTitle.text = _tiDungeon.NSL_scenario_name();
					labelFloor.text = _tiDungeon.floor.ToString();
				}
			}
			break;
		}


		// Get party.
		_partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;

		// Init sort button.
		scriptSortButtonListMgr.Init(eSortObjType.Hero, gameObject, "OnClicked_SortButton");

		// Update mob party info.
		spriteElement.spriteName = P3String.GetElementCrystalIconFileName(_towerElement);

		// Enemy display follows the same split as the data sources above, and both giant boss
		// types share one layout.
		switch (P3GlobalDatas.currTowerType)
		{
		case eTowerType.Wave:
			UpdateEnemyInfoForWave();
			break;
		case eTowerType.GaintBoss:
			UpdateEnemyInfoForGiantBoss();
			break;
		case eTowerType.EventGiant:
			UpdateEnemyInfoForGiantBoss();
			break;
		default:
			UpdateEnemyInfo();
			break;
		}

		// Update my party info.
		UpdatePartyInfo();

		// Update my assist info
		UpdateAssistInfo();

		// 하단 영웅 리스트 갱신.
		UpdateListContents(true);

		// Update need.
		UpdateNeedInfo();

		// The second argument is false only when the previous main mode was already BattleReady.
		scriptEnterExitMgr.OnEnter(true,
		                           P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.BattleReady ? false : true,
		                           null,
		                           null);
	}

	// For Normal.
	void	UpdateEnemyInfo()
	{
		// Normal layout: the card row is shown, the giant boss icon is hidden, and mob slot 1
		// supplies the grade and level shown under the row, with the boss marker on.
		if (goMobHeroCardRoot.activeSelf == false)
		{
			goMobHeroCardRoot.SetActive(true);
		}
		
		if (scriptUIGiantBossIconMgr.gameObject.activeSelf == true)
		{
			scriptUIGiantBossIconMgr.gameObject.SetActive(false);
		}

		UpdateEnemyPartyInfo(_tiDungeon);
		UpdateEnemyBossInfo(_tiDungeon.aDungeonMobs[1].grade, _tiDungeon.aDungeonMobs[1].level, true);
		UpdateEnemyBG();
		UpdatEnemyElementVS();
	}

	// For Wave.
	void	UpdateEnemyInfoForWave()
	{
		if (goMobHeroCardRoot.activeSelf == false)
		{
			goMobHeroCardRoot.SetActive(true);
		}
		
		if (scriptUIGiantBossIconMgr.gameObject.activeSelf == true)
		{
			scriptUIGiantBossIconMgr.gameObject.SetActive(false);
		}
		
		UpdateEnemyPartyInfo(_waveDungeonMgr.tiWaveDungeon);
		UpdateEnemyBossInfo(_waveDungeonMgr.tiWaveDungeon.aDungeonMobs[1].grade, _waveDungeonMgr.tiWaveDungeon.aDungeonMobs[1].level, false);
		UpdateEnemyBG();
		UpdatEnemyElementVS();
	}

	/// <summary>
	/// Packs the non-empty mob entries of table slots 1 to 5 into consecutive card slots starting
	/// at 1. Waves skip table slot 5. An entry with index 0 is empty and leaves no gap.
	/// </summary>
	void	UpdateEnemyPartyInfo(P3TIDungeon tiDungeon)
	{
		int iSlotIndex = 0;

		for (int i = 1; i <= 5; ++i)
		{
			if ((P3GlobalDatas.currTowerType == eTowerType.Wave) && (i == 5))
				continue;

			P3TIDungeon.sDungeonMob mob = tiDungeon.aDungeonMobs[i];

			if (mob.index == 0)
				continue;

			iSlotIndex++;

			// Cards are created lazily from the prefab pool under the party root at 0.8 scale and
			// kept for later calls.
			if (aScriptMobHeroCard[iSlotIndex] == null)
			{
				GameObject objHero = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goMobPartyRoot.transform);
				objHero.name = "MonHeroCard" + iSlotIndex;
				objHero.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

				aScriptMobHeroCard[iSlotIndex] = objHero.GetComponent<UIHeroCard01Mgr>();
			}
						
			if (aScriptMobHeroCard[iSlotIndex].gameObject.activeSelf == false)
			{
				aScriptMobHeroCard[iSlotIndex].gameObject.SetActive(true);
			}

			aScriptMobHeroCard[iSlotIndex].InitForMonster(mob.index, mob.grade, mob.level, mob.enchant, mob.propensity_type);
		}
		
		// 비활성.
		for (int i = (iSlotIndex + 1); i < aScriptMobHeroCard.Length; ++i)
		{
			if (aScriptMobHeroCard[i] != null && aScriptMobHeroCard[i].gameObject.activeSelf == true)
			{
				aScriptMobHeroCard[i].gameObject.SetActive(false);
			}
		}

		// Shifts the row left by 60 for each card after the first so it stays centered. Example: 3
		// cards give x = 60 * (1 - 3) = -120, and a single card gives 0.
		goMobPartyRoot.transform.localPosition = new Vector3(60 * (1 - iSlotIndex),
		                                                     goMobPartyRoot.transform.localPosition.y, 
		                                                     goMobPartyRoot.transform.localPosition.z);
	}

	/// <summary>
	/// Shows grade markers 1 to iGrade and hides the rest. Example: grade 4 with six markers shows
	/// markers 1 to 4, hides 5 and 6, and moves the level-and-grade group to x = 15 * (1 - 4) =
	/// -45.
	/// </summary>
	void	UpdateEnemyBossInfo(int iGrade, int iLevel, bool isBoss)
	{
		// Boss Level.
		labelMobLevel.text = P3String.GetLevelString(iLevel);

		// Boss Grade.
		for (int i = 1; i < aGoMobGrade.Length; ++i)
		{
			if (i <= iGrade)
			{
				if (aGoMobGrade[i].activeSelf == false)
				{
					aGoMobGrade[i].SetActive(true);
				}
			}
			else
			{
				if (aGoMobGrade[i].activeSelf == true)
				{
					aGoMobGrade[i].SetActive(false);
				}
			}
		}

		// Level and grade 위치 조정.
		goMobLevelAndGradeRoot.transform.localPosition = new Vector3(15 * (1 - iGrade),
		                                                             goMobLevelAndGradeRoot.transform.localPosition.y,
		                                                             goMobLevelAndGradeRoot.transform.localPosition.z);

		// 거대 보스 아이콘.
		if (isBoss == true)
		{
			if (spriteEnemyBossIcon.gameObject.activeSelf == false)
			{
				spriteEnemyBossIcon.gameObject.SetActive(true);
			}
		}
		else
		{
			if (spriteEnemyBossIcon.gameObject.activeSelf == true)
			{
				spriteEnemyBossIcon.gameObject.SetActive(false);
			}
		}
	}

	// For Giant Boss.
	void	UpdateEnemyInfoForGiantBoss()
	{
		if(goMobHeroCardRoot.activeSelf == true)
		{
			goMobHeroCardRoot.SetActive(false);
		}

		if(scriptUIGiantBossIconMgr.gameObject.activeSelf == false)
		{
			scriptUIGiantBossIconMgr.gameObject.SetActive(true);
		}

		scriptUIGiantBossIconMgr.Init(_giantBossMgr);
		scriptUIGiantBossIconMgr.labelLevel.enabled = false;

		UpdateEnemyBossInfo(_giantBossMgr.BossGrade(), (int)_giantBossMgr.level, false);
		UpdateEnemyBG();
		UpdatEnemyElementVS();
	}

	/// <summary>
	/// Elite, week, element, wave and both giant boss types build a day background from _iWeek;
	/// other types use _iAreaType. Example: _iWeek 3 gives "BG_Area_Day03", and _iAreaType 7 gives
	/// "BG_Area07".
	/// </summary>
	void	UpdateEnemyBG()
	{
		switch (P3GlobalDatas.currTowerType)
		{
		case eTowerType.Elite:
			spriteMobBG.spriteName = string.Format ("BG_Area_Day{0:D2}", (_iWeek));
			break;
		case eTowerType.Week:
		case eTowerType.Element:
		case eTowerType.Wave: // Warning - BG를 Wave 타입으로
		case eTowerType.GaintBoss: // Warning - BG를 Wave 타입으로
		case eTowerType.EventGiant: // Warning - BG를 Wave 타입으로
			spriteMobBG.spriteName = string.Format ("BG_Area_Day{0:D2}", (_iWeek));
			break;
		case eTowerType.Normal:
		default:
			spriteMobBG.spriteName = string.Format("BG_Area{0:D02}", (_iAreaType));
			break;
		}
	}

	/// <summary>
	/// Shows the elements that are strong and weak against the tower element, with fixed +25% and
	/// -25% labels.
	/// </summary>
	void	UpdatEnemyElementVS()
	{
		spriteUpElement.spriteName = P3String.GetElementIconFileName(Util.GetStrongElement(_towerElement));
		labelUpRate.text = string.Format("+{0}%", 25);
		spriteDownElement.spriteName = P3String.GetElementIconFileName(Util.GetWeakElement(_towerElement));
		labelDownRate.text = string.Format("-{0}%", 25);
	}

	// For my party.
	void	UpdatePartyInfo()
	{
		UpdateCurrentPartySlotIndex();

		for (int i = 1; i <= 4; ++i)
		{
			if (aScriptHeroCard[i] == null)
			{
				GameObject objHero = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, aGoHeroCardSlot[i].transform);
				objHero.name = "HeroCard" + i;
				objHero.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

				aScriptHeroCard[i] = objHero.GetComponent<UIHeroCard01Mgr>();
			}

			UpdateHeroInfo(i);
		}

		UpdatePartyStatInfo();
	}

	void	UpdateCurrentPartySlotIndex()
	{
		_iCurrPartySlotIndex = 0;

		for(int i=1; i<= 4; ++i)
		{
			if (_partyMgr.aMembers[i] == null)
			{
				_iCurrPartySlotIndex = i;
				break;
			}
		}
	}

	/// <summary>
	/// An empty slot hides the card and remove button and shows the prompt button. A filled slot
	/// shows the card and a remove button, which reads as a swap on slot 1 of party 1, matching the
	/// rule in Proc_ClickRemoveHero.
	/// </summary>
	void	UpdateHeroInfo(int iPartySlotIndex)
	{
		P3Character target = _partyMgr.aMembers[iPartySlotIndex];
		
		if (target == null)
		{
			// 비활성.
			if (aScriptHeroCard[iPartySlotIndex].gameObject.activeSelf == true)
			{
				aScriptHeroCard[iPartySlotIndex].gameObject.SetActive(false);
			}

			if (aButtonHeroCard[iPartySlotIndex].gameObject.activeSelf == false)
			{
				aButtonHeroCard[iPartySlotIndex].gameObject.SetActive(true);
			}

			if (aButtonRemove[iPartySlotIndex].gameObject.activeSelf == true)
			{
				aButtonRemove[iPartySlotIndex].gameObject.SetActive(false);
			}

			aButtonHeroCard[iPartySlotIndex].gameObject.GetComponentInChildren<UILabel>().text = Util.NSL("하단 영웅을\n선택해 주세요");

			return;
		}

		// 활성.
		if (aScriptHeroCard[iPartySlotIndex].gameObject.activeSelf == false)
		{
			aScriptHeroCard[iPartySlotIndex].gameObject.SetActive(true);
		}

		if (aButtonHeroCard[iPartySlotIndex].gameObject.activeSelf == true)
		{
			aButtonHeroCard[iPartySlotIndex].gameObject.SetActive(false);
		}

		if (aButtonRemove[iPartySlotIndex].gameObject.activeSelf == false)
		{
			aButtonRemove[iPartySlotIndex].gameObject.SetActive(true);
		}

		if (_partyMgr.iPartyIndex == 1 && iPartySlotIndex == 1)
		{
			aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("교체s");
		}
		else
		{
			aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("제거");
		}

		// For able monster.
		aScriptHeroCard[iPartySlotIndex].Init(target, false,
		                                      gameObject, "OnClicked_Hero" + iPartySlotIndex,
		                                      false, false, false, false, false);
		aScriptHeroCard [iPartySlotIndex].EnableLongPress (P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");

		aScriptHeroCard[iPartySlotIndex].UpdateUpDownByTargetElement(_towerElement);
		
		// On element towers a member whose element differs from the tower is grayed;
		// OnClicked_BattleGo blocks such a party.
		if (P3GlobalDatas.currTowerType == eTowerType.Element)
		{
			if((int)_towerElement != (int)target.tiCharacter.element_type)
			{
				aScriptHeroCard[iPartySlotIndex].SetGrayColor();
			}
		}
	}

	/// <summary>
	/// Sums HP, attack and defense over the filled slots, skipping empty ones; an empty party shows
	/// 0 for each.
	/// </summary>
	void	UpdatePartyStatInfo()
	{
		int iMaxHP		= 0;
		int iAttack		= 0;
		int iDefense	= 0;

		for (int i = 1; i <= 4; ++i)
		{
			if (_partyMgr.aMembers[i] == null)
				continue;

			iMaxHP		+= _partyMgr.aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.HP);
			iAttack		+= _partyMgr.aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Attack);
			iDefense	+= _partyMgr.aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Defense);
		}

		aLabelPartyStat[1].text = iMaxHP.ToString();
		aLabelPartyStat[2].text = iAttack.ToString();
		aLabelPartyStat[3].text = iDefense.ToString();

		labelPartyIndex.text = P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex.ToString();
	}

	public void UpdateAssistInfo()
	{
		// The assist is dropped for wave, giant boss, event dungeon and event giant runs, and on
		// element towers when its element differs. Redrawing after this always reflects a valid
		// assist.
		if (P3GlobalDatas.currTowerType == eTowerType.Wave)
		{
			P3GlobalDatas.currAssist = null;
		}

		if (P3GlobalDatas.currTowerType == eTowerType.Element && P3GlobalDatas.currAssist != null && (int)P3GlobalDatas.currAssist.character.tiCharacter.element_type != (int)_towerElement)
		{
			P3GlobalDatas.currAssist = null;
		}

		if (P3GlobalDatas.currTowerType == eTowerType.GaintBoss)
		{
			P3GlobalDatas.currAssist = null;
		}

		if (P3GlobalDatas.IsEventDungeon() == true)
		{
			P3GlobalDatas.currAssist = null;
		}

		if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
		{
			P3GlobalDatas.currAssist = null;
		}

		P3AssistHero target = P3GlobalDatas.currAssist;

		if (target == null)
		{
			if (scriptAssistHeroCard.gameObject.activeSelf == true)
			{
				scriptAssistHeroCard.gameObject.SetActive(false);
			}

			if (buttonAssistHeroCard.gameObject.activeSelf == false)
			{
				buttonAssistHeroCard.gameObject.SetActive(true);
			}

			// For the tower types that forbid an assist, the slot button gets a "cannot bring"
			// label and no click handler, and the remove button is hidden. Other types wire the
			// button to assist selection.
			if (P3GlobalDatas.currTowerType == eTowerType.Wave ||
			    P3GlobalDatas.currTowerType == eTowerType.GaintBoss ||
			    P3GlobalDatas.IsEventDungeon() == true ||
			    P3GlobalDatas.currTowerType == eTowerType.EventGiant)
			{
				buttonAssistHeroCard.gameObject.GetComponentInChildren<UILabel>().text = Util.NSL("용병을\n데려갈 수 없습니다.");
				buttonAssistHeroCard.onClick.Clear();
				buttonAssistRemove.gameObject.SetActive(false);
			}
			else
			{
				buttonAssistHeroCard.gameObject.GetComponentInChildren<UILabel>().text = Util.NSL("용병을\n선택해 주세요");
				buttonAssistHeroCard.onClick.Clear();
				buttonAssistHeroCard.onClick.Add(new EventDelegate(this, "OnClicked_Assist"));
				buttonAssistRemove.gameObject.SetActive(true);
				buttonAssistRemove.gameObject.GetComponentInChildren<UILabel>().text = Util.NSL("용병s");
			}
			
			return;
		}
		
		if (scriptAssistHeroCard.gameObject.activeSelf == false)
		{
			scriptAssistHeroCard.gameObject.SetActive(true);
		}
		
		if (buttonAssistHeroCard.gameObject.activeSelf == true)
		{
			buttonAssistHeroCard.gameObject.SetActive(false);
		}
		
		// For able monster.
		scriptAssistHeroCard.Init(target.character, false,
		                          gameObject, "OnClicked_Assist",
		                          false, false, false, false, false);
		scriptAssistHeroCard.EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");

		buttonAssistRemove.gameObject.SetActive(true);
		buttonAssistRemove.gameObject.GetComponentInChildren<UILabel>().text = Util.NSL("제거");
	}

	void	ClearAllListContents()
	{
		ClearHeroContents();
	}

	void	ClearHeroContents()
	{
		scriptScrollViewInfinite.RemoveAll(CallbackRemoveHeroContent);
	}

	/// <summary>
	/// Fills one pooled card for list index iIndex from _listHeros at 0.8 scale, with a drag
	/// component so the card scrolls the view.
	/// </summary>
	void	CallbackAddHeroContent(UIListItem listItem, int iIndex)
	{
		P3Character target = _listHeros[iIndex];
		
		GameObject goHeroCard = listItem.goTarget;
		goHeroCard.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		goHeroCard.AddComponent<UIDragScrollView>();
		
		UIHeroCard01Mgr heroCard = goHeroCard.GetComponent<UIHeroCard01Mgr>();

		// Party members are grayed, flagged as members and wired to OnClicked_Empty. Others tap
		// through to OnClicked_HeroCard, and they are grayed when their job is already in the
		// party, though they stay clickable so the duplicate-job message can appear.
		if(_partyMgr.IsContainCharacter(target.iSN) == true)
		{
			heroCard.Init(target, false,
			              gameObject, "OnClicked_Empty",
			              false, false, false, false, false);
			heroCard.SetGrayColor();
			heroCard.UpdatePartyMember(true);
		}
		else
		{
			heroCard.Init(target, false,
			              gameObject, "OnClicked_HeroCard",
			              false, false, true, false, false);
			
			if (_partyMgr.GetMemberSlotNumberByJobIndex(target.iJobIndex) > 0)
			{
				heroCard.SetGrayColor();
			}
		}

		heroCard.EnableLongPress (P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
			
		heroCard.UpdateUpDownByTargetElement(_towerElement);
	}

	/// <summary>
	/// Undoes what CallbackAddHeroContent added, restoring unit scale and removing the drag
	/// component.
	/// </summary>
	void	CallbackRemoveHeroContent(GameObject go)
	{
		go.transform.localScale = Vector3.one;
		Destroy(go.GetComponent<UIDragScrollView>());
	}

	/// <summary>
	/// Rebuilds the list from all characters, keeping only hero_type 1 and, on element towers, the
	/// tower element. The scroll value is read before clearing so a refresh keeps the player's
	/// place unless bResetScroll asks for the top.
	/// </summary>
	void	UpdateListContents(bool bResetScroll = false)
	{
		float fPrevScrollPos = scriptScrollViewInfinite.verticalScrollBar.value;
		
		ClearHeroContents();
		
		// Get all list data and apply.
		_listHeros.Clear();

		foreach (P3Character p3Character in P3GameMgr.Instance.dicCharacters.Values)
		{			
			if (p3Character.tiCharacter.hero_type != 1) // 영웅(1)이 아니면 건너뛰어라
				continue;

			if(P3GlobalDatas.currTowerType == eTowerType.Element)
			{
				if ((int)p3Character.tiCharacter.element_type != (int)_towerElement)
				{
					continue;
				}
			}

			_listHeros.Add(p3Character);
		}
		
		// 생성 순서 정보로 정렬.
		_listHeros.Sort(P3Character.Compare);
		
		// The view creates one item per hero and fills each through CallbackAddHeroContent.
		scriptScrollViewInfinite.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, CallbackAddHeroContent);
		scriptScrollViewInfinite.ResetPosition();
		scriptScrollViewInfinite.verticalScrollBar.value = bResetScroll == true ? 0 : fPrevScrollPos;
		
		// An empty result shows a "no heroes" message in place of the list.
		if (_listHeros.Count > 0)
		{
			labelListMessage.text = "";
		}
		else
		{
			labelListMessage.text = Util.NSL("영웅이 없습니다.");
		}
	}

	/// <summary>
	/// Selects one of three button groups. Wave shows the try count, GaintBoss shows the season
	/// timer, and every other type, EventGiant included, shows the Go button with its cost.
	/// </summary>
	void	UpdateNeedInfo()
	{
		switch (P3GlobalDatas.currTowerType)
		{
		case eTowerType.Wave:
			{
				if (goButtonsRoot.activeSelf == true)
				{
					goButtonsRoot.SetActive(false);
				}

				if (goButtonsForWave.activeSelf == false)
				{
					goButtonsForWave.SetActive(true);
				}

				if (goButtonsForGianBossRoot.activeSelf == true)
				{
					goButtonsForGianBossRoot.SetActive(false);
				}

				labelWaveTryCount.text = _waveDungeonMgr.iWaveDungeonKey.ToString();
			}
			break;
		case eTowerType.GaintBoss:
			{
				if (goButtonsRoot.activeSelf == true)
				{
					goButtonsRoot.SetActive(false);
				}
				
				if (goButtonsForWave.activeSelf == true)
				{
					goButtonsForWave.SetActive(false);
				}

				if (goButtonsForGianBossRoot.activeSelf == false)
				{
					goButtonsForGianBossRoot.SetActive(true);
				}

				// Draws the time once right away, then restarts the one-second loop. Stopping by
				// name first keeps a repeated Init from running two loops.
				_bUpdateLeftTime = true;
				UpdateLeftTime();
				StopCoroutine("CoProcTime");
				StartCoroutine("CoProcTime");
			}
			break;
		default:
			{
				if (goButtonsRoot.activeSelf == false)
				{
					goButtonsRoot.SetActive(true);
				}
				
				if (goButtonsForWave.activeSelf == true)
				{
					goButtonsForWave.SetActive(false);
				}

				if (goButtonsForGianBossRoot.activeSelf == true)
				{
					goButtonsForGianBossRoot.SetActive(false);
				}

				// 튜토리얼 중일 경우는 필요 재화를 0으로 보여 준다.
				if (PanelTutorialMgr.isRunning == true && 
				    (PanelTutorialMgr.currTutorialType == eTutorialType.Scenario3_Clear ||
					PanelTutorialMgr.currTutorialType == eTutorialType.EliteTower1_Clear ||
					PanelTutorialMgr.currTutorialType == eTutorialType.WeekTower1_Clear))
				{
					labelButtonNeed.text = "0";
				}
				else
				{
					labelButtonNeed.text = _iNeedDP.ToString();
				}
			}
			break;
		}
	}

	/// <summary>
	/// While the expire time is still ahead of server time, the label shows what remains, with a
	/// format flag tied to the Korean language setting. Once it has passed, the label reads
	/// 00:00:00, the loop flag is cleared and the season-end message appears.
	/// </summary>
	void	UpdateLeftTime()
	{
		if (_giantBossMgr.dtExpireTime > Util.GetDateTimeNowByServer())
		{
			labelLeftTime.text = Util.GetLeftTimeStringFromDateTime(_giantBossMgr.dtExpireTime, (SystemSettingMgr.language == eP3Language.ko ? false : true), false);
		}
		else
		{
			_bUpdateLeftTime = false;
			labelLeftTime.text = "00:00:00";
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("거대 보스 시즌 종료"), Util.NSL("시즌이 종료되었습니다."), this.gameObject, "OnClicked_SeasonCloseConfirm");
		}
	}

	/// <summary>
	/// Ticks once a second while the flag holds. If the first UpdateLeftTime call already found the
	/// season over, the loop never runs and the end message appears only once.
	/// </summary>
	IEnumerator	CoProcTime()
	{
		while (_bUpdateLeftTime == true)
		{
			UpdateLeftTime();
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Confirm handler of the season-end message; it closes the message and asks the main scene to
	/// close the panel.
	/// </summary>
	void	OnClicked_SeasonCloseConfirm()
	{
		SystemMsgMgr.Instance.CloseMessage();

		if(P3GlobalDatas.scriptMainSceneMgr != null)
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Clears the move objects before starting the exit animation, which reports to targetFunc on
	/// targetObject.
	/// </summary>
	public	void	PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
#region Use EnterExitMgr
		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
#endregion
	}

	/// <summary>
	/// Reads the payload bytes from parameter 1 and the protocol id from parameter 2, then logs the
	/// id as unknown; the shown code handles no protocol.
	/// </summary>
	public void RecvEvent(OperationResponse response)
	{
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)1]);
		int iProtocol = (int)response.Parameters[(byte)2];
		Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
	}
}
