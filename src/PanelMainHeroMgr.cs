/*
 * Drives the main-scene hero panel. It shows one selected hero and switches among five tab views
 * (detail, exp compose, enchant, evolution, awaken), then starts the hero actions those views
 * offer. Init reads the hero from P3GlobalDatas.currSelectedCharacter, picks a tab through
 * ProcTabButton and refreshes the cursor arrows; the previous/next handlers do the same for
 * neighbouring party slots. Each action either sends a request on _networkMgr.controller when
 * P3GlobalDatas.bUseServer is set, with RecvEvent applying the server result, or changes local
 * state directly and calls the same completion method. Message-box and icon callbacks are passed
 * here as method-name strings, and shared P3GlobalDatas fields such as currEquipSlotType,
 * nextHeroTabType and bGrowthSort are set and cleared across methods in a fixed order.
 */
using UnityEngine;
using System.IO;
using Assets.Handlers;
using dralelor;

/// <summary>
/// 영웅 관련 기능 관리
/// </summary>
public class PanelMainHeroMgr : MonoBehaviour
{
	/// <summary>
	/// Values double as indexes into aScriptTabButton and aScriptTabButtonLabels. _None (0) means
	/// no tab is chosen and _End (6) sizes those arrays, so a new tab has to be added before _End.
	/// </summary>
	public enum eTabType
	{
		_None = 0,
		HeroDetail,
		HeroExpCompose,
		HeroEnchant,
		HeroEvolution,
		HeroAwaken,
		
		_End
	}

	public GameObject goButtonBack;
	public GameObject goButtonClose;
	
	public UIEnterExitMgr	scriptEnterExitMgr;
	public UIHeroInfoMgr	scriptHeroInfoMgr;
	
	public UIGrid			scriptGridTabButtons;		// 하단 버튼 그리드
	public GameObject 		goHeroMenuRoot;				// 하단 버튼 묶음
	
	public GameObject		goHeroDetailRoot;			// 영웅 정보(장비/스킬)
	/// <summary>
	/// Indexed by eEquipSlotType cast to int; UpdateEquipSlotsInfo walks indexes 1 to 5 only,
	/// leaving index 0 untouched.
	/// </summary>
	public GameObject[]		aEquipItems = new GameObject[6];
	public GameObject		goEquipSlotRoot;
	/// <summary>
	/// Same indexing as aEquipItems; a label is hidden when its slot shows an item or a lock.
	/// </summary>
	public UILabel[]		aEquipItemSlotLabel = new UILabel[6];
	public UILabel			labelNoEquipMessage;
	/// <summary>
	/// UpdateSkillInfo fills indexes 1 and 2; index 0 is not touched by this class.
	/// </summary>
	public UISkillIconMgr[] aUISkillIconMgr = new UISkillIconMgr[3];
	public GameObject		goSkillSlotRoot;
	public UILabel[]		aLabelSkill = new UILabel[3];
	public UILabel			labelNoSkillMessage;
	public GameObject 		goButtonEtherConvert;			// 영웅 정보(에테르 변환)
	public GameObject 		goButtonEtherElementConvert;	// 영웅 정보(에테르 속성 변환)
	public GameObject 		goButtonUnsummon;				// 영웅 정보(소환해제하기)
	public GameObject 		goButtonPartyMemberChange;		// 영웅 정보(파티교체하기)
	public GameObject 		goButtonPartyExit;				// 영웅 정보(파티해제하기)
	/// <summary>
	/// Init and OnClicked_ShowNextCharacter set its text, using the longer representative-hero text
	/// only for slot 1 of party index 1.
	/// </summary>
	public UILabel			aLabelHeroChange;
	
	public GameObject		goHeroExpComposeRoot;		// 영웅 강화(경험치 조합 등)
	public UIHeroExpComposeMgr	scriptHeroExpComposeMgr;
	public GameObject		goHeroEnchantRoot;			// 강화석/보석
	public UIHeroEnchantMgr	scriptHeroEnchantMgr;
	public GameObject		goHeroEvolutionRoot;		// 영웅 진화
	public UIHeroEvolutionMgr	scriptHeroEvolutionMgr;
	public GameObject		goHeroAwakenRoot;			// 영웅 각성
	public UIHeroAwakenMgr	scriptHeroAwakenMgr;
	
	/// <summary>
	/// Hosts the equip-slot open dialog and the result dialogs after unsummon, ether conversion and
	/// element change.
	/// </summary>
	public SystemMessagePanelMgr	systemMessagePanelMgr;
	/// <summary>
	/// Moved onto a newly opened equip slot and replayed there by OpenEquipSlotComplete.
	/// </summary>
	public ParticleSystem			psOpenEquipSlot;

    /// <summary>
    /// Hidden in Awake whenever it is assigned.
    /// </summary>
    public GameObject goButtonsForDebug;
    /// <summary>
    /// Arrow objects toggled by UpdateHeroCursorButton from the IsPreviousEnd and IsNextEnd
    /// searches.
    /// </summary>
    public GameObject goPreviousHero;
    public GameObject goBackHero;

	/// <summary>
	/// Cached in Awake; OnEnable and OnDisable test it for null before registering or unregistering
	/// the packet handler.
	/// </summary>
	private P3NetworkMgr	_networkMgr;
	private SystemMsgMgr	_SMMgr;						// 시스템 메시지 매니저

	/// <summary>
	/// Set by Init and the cursor handlers, cleared by Reset and after unsummon or ether results;
	/// many handlers read its members directly, so they rely on it being set.
	/// </summary>
	private P3Character		_character;					// 현재 정보창에 보여지는 영웅
	/// <summary>
	/// Held from ProcHeroAwaken until the RES_HERO_WAKE_UP success path compares its serial with
	/// material_hero_sn and clears it.
	/// </summary>
	private P3Character		_materialCharacter;			// 재료로 사용할 영웅
	/// <summary>
	/// Forced to _None by Init and the cursor handlers before ProcTabButton, so the same-tab early
	/// return never skips their refresh.
	/// </summary>
	private eTabType		_currTabType;				// 현재 선택된 탭 종류

	/// <summary>
	/// Sized by _End; index 0 matches _None and UpdateTabButtons never reads it.
	/// </summary>
	public UIButton[]		aScriptTabButton = new UIButton[(int)eTabType._End];			// 탭 버튼 스크립트
	public UILabel[]		aScriptTabButtonLabels = new UILabel[(int)eTabType._End];		// 탭 버튼 라벨


	public PanelMainHeroMgr()
	{
	}

	#region Unity Event
	/// <summary>
	/// Runs once before the first OnEnable, so the cached managers exist when OnEnable registers
	/// the packet handler.
	/// </summary>
	void Awake()
	{		
		_networkMgr = P3NetworkMgr.Instance;
		// The value returned by Init is stored and used for every message box in this class.
		_SMMgr = SystemMsgMgr.Instance.Init();

		if(goButtonsForDebug != null)	{
			goButtonsForDebug.SetActive(false);
		}
		
		// 이펙트가 최초 안보이게 하기
		psOpenEquipSlot.Stop();    
	}

	/// <summary>
	/// Registers RecvEvent for the MainScene_HeroDetail network slot, so server responses reach
	/// this panel only while it is enabled, and publishes this instance globally.
	/// </summary>
	void OnEnable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroDetail, new P3NetworkServerResponseHandler.PacketFunc(RecvEvent));
		}
		if (P3GlobalDatas.scriptPanelMainHeroMgr != this)
			P3GlobalDatas.scriptPanelMainHeroMgr = this;
    }

	/// <summary>
	/// Undoes OnEnable. The global reference is cleared only while it still points here, so another
	/// instance that replaced it is left alone; Reset then releases the shown hero.
	/// </summary>
	void OnDisable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroDetail, null);
		}
		if (P3GlobalDatas.scriptPanelMainHeroMgr == this)
			P3GlobalDatas.scriptPanelMainHeroMgr = null;
		
		Reset();
	}
	#endregion

	#region Tab Button Event
	/// <summary>
	/// Tab buttons route to ProcTabButton with their own tab value.
	/// </summary>
	public void OnClicked_TabButton_HeroDetail() { ProcTabButton(eTabType.HeroDetail); }
	public void OnClicked_TabButton_HeroExpCompose() { ProcTabButton(eTabType.HeroExpCompose); }
	public void OnClicked_TabButton_HeroEnchant() { ProcTabButton(eTabType.HeroEnchant); }
	public void OnClicked_TabButton_HeroEvolution() { ProcTabButton(eTabType.HeroEvolution); }
	public void OnClicked_TabButton_HeroAwaken() { ProcTabButton(eTabType.HeroAwaken); }
	
	/// <summary>
	/// Order of steps: tower-progress gate, same-tab check, button restyle, bGrowthSort reset, then
	/// exactly one content root activated and refreshed. Sub-manager Init calls come after their
	/// root is active.
	/// </summary>
	private void ProcTabButton(eTabType nextTabType)
	{
		// 탭버튼 활성화 조건 체크
		int checkNeedTowerMaxFloor = 0;
		switch (nextTabType)
		{
		// Enchant, evolution and awaken pass their threshold (7, 10 or 12) to the tower-clear
		// warning; detail and exp compose keep 0 and skip the check.
		case eTabType.HeroEnchant:		checkNeedTowerMaxFloor = 7;		break;
		case eTabType.HeroEvolution:	checkNeedTowerMaxFloor = 10;	break;
		case eTabType.HeroAwaken:		checkNeedTowerMaxFloor = 12;		break;
		}
		// When the warning call returns true the method stops, leaving _currTabType, the buttons
		// and the visible root unchanged.
		if (checkNeedTowerMaxFloor > 0)
			if (_SMMgr.ShowWarnningMessage_NotEnoughNormalTowerClear(checkNeedTowerMaxFloor, true))
				return;

		// Reselecting the current tab does nothing; callers that need a forced refresh set
		// _currTabType to _None first.
		if (_currTabType == nextTabType)
			return;		

		_currTabType = nextTabType;
		UpdateTabButtons();

		// Cleared on every switch and set again only by the exp compose case below.
		P3GlobalDatas.bGrowthSort		= false;

		switch(_currTabType)
		{
		// Any value without its own case, including _None, falls through to the detail view.
		case eTabType.HeroDetail:
		default:	// 영웅 상세 정보(장비, 스킬)
			// The activeSelf checks skip SetActive calls that would not change anything.
			if (!goHeroDetailRoot.activeSelf)			goHeroDetailRoot.SetActive(true);
			if (goHeroExpComposeRoot.activeSelf)		goHeroExpComposeRoot.SetActive(false);
			if (goHeroEnchantRoot.activeSelf)			goHeroEnchantRoot.SetActive(false);
			if (goHeroEvolutionRoot.activeSelf)			goHeroEvolutionRoot.SetActive(false);
			if (goHeroAwakenRoot.activeSelf)			goHeroAwakenRoot.SetActive(false);
			UpdateContents_HeroDetail();
			break;
		case eTabType.HeroExpCompose:	// 영웅 경험치 조합
			if (goHeroDetailRoot.activeSelf)			goHeroDetailRoot.SetActive(false);
			if (!goHeroExpComposeRoot.activeSelf)		goHeroExpComposeRoot.SetActive(true);
			if (goHeroEnchantRoot.activeSelf)			goHeroEnchantRoot.SetActive(false);
			if (goHeroEvolutionRoot.activeSelf)			goHeroEvolutionRoot.SetActive(false);
			if (goHeroAwakenRoot.activeSelf)			goHeroAwakenRoot.SetActive(false);
			// Set before the compose view and its manager are initialized; the other tabs leave it
			// false.
			P3GlobalDatas.bGrowthSort	= true;
			UpdateContents_HeroExpCompose();

			scriptHeroExpComposeMgr.Init(this);
			
			break;
		case eTabType.HeroEnchant:		// 영웅 강화
			if (goHeroDetailRoot.activeSelf)			goHeroDetailRoot.SetActive(false);
			if (goHeroExpComposeRoot.activeSelf)		goHeroExpComposeRoot.SetActive(false);
			if (!goHeroEnchantRoot.activeSelf)			goHeroEnchantRoot.SetActive(true);
			if (goHeroEvolutionRoot.activeSelf)			goHeroEvolutionRoot.SetActive(false);
			if (goHeroAwakenRoot.activeSelf)			goHeroAwakenRoot.SetActive(false);
			UpdateContents_HeroEnchant();

			scriptHeroEnchantMgr.Init(this);
			break;
		case eTabType.HeroEvolution:	// 영웅 진화
			if (goHeroDetailRoot.activeSelf)			goHeroDetailRoot.SetActive(false);
			if (goHeroExpComposeRoot.activeSelf)		goHeroExpComposeRoot.SetActive(false);
			if (goHeroEnchantRoot.activeSelf)			goHeroEnchantRoot.SetActive(false);
			if (!goHeroEvolutionRoot.activeSelf)		goHeroEvolutionRoot.SetActive(true);
			if (goHeroAwakenRoot.activeSelf)			goHeroAwakenRoot.SetActive(false);
			// Evolution has no Init call here because UpdateContents_HeroEvolution already
			// initializes its manager.
			UpdateContents_HeroEvolution();
			break;
		case eTabType.HeroAwaken:		// 영웅 각성
			if (goHeroDetailRoot.activeSelf)			goHeroDetailRoot.SetActive(false);
			if (goHeroExpComposeRoot.activeSelf)		goHeroExpComposeRoot.SetActive(false);
			if (goHeroEnchantRoot.activeSelf)			goHeroEnchantRoot.SetActive(false);
			if (goHeroEvolutionRoot.activeSelf)			goHeroEvolutionRoot.SetActive(false);
			if (!goHeroAwakenRoot.activeSelf)			goHeroAwakenRoot.SetActive(true);
			UpdateContents_HeroAwake();

			scriptHeroAwakenMgr.Init(this);
			break;
		}		
	}
	
	/// <summary>
	/// Loops HeroDetail through HeroAwaken (indexes 1 to 5): the selected tab gets the selected
	/// sprite and ON label color, every other tab the plain sprite and OFF color. With _currTabType
	/// at _None all five look unselected.
	/// </summary>
	private void UpdateTabButtons()
	{
		for (eTabType i = eTabType.HeroDetail; i < eTabType._End; i++)
		{
			if (_currTabType == i)
			{
				aScriptTabButton[(int)i].normalSprite = "BG_TabSelect01";
				aScriptTabButtonLabels[(int)i].color = P3Constant.TabButtonLabelColorON;
			}
			else
			{
				aScriptTabButton[(int)i].normalSprite = "BG_TabSelect00";
				aScriptTabButtonLabels[(int)i].color = P3Constant.TabButtonLabelColorOFF;
			}
		}
	}
	#endregion

    #region Hero Detail Tab
    /// <summary>
    /// Skill icons call this by name. A null skill or one with iIndex 0 is ignored; otherwise its
    /// slot index is stored globally before the main scene is asked to open the skill submenu.
    /// </summary>
    private void OnClicked_SkillSlot(P3Skill clickedSkill)
    {
        if (clickedSkill == null)
            return;
        if (clickedSkill.iIndex == 0)
            return;

        P3GlobalDatas.currSkillSlotIndex = clickedSkill.iSlotIndex;
        // With DontRequireReceiver Unity raises no error when no component handles the message.
        if (P3GlobalDatas.scriptMainSceneMgr != null)
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Skill", SendMessageOptions.DontRequireReceiver);
    }

    private void OnClicked_TestAddExp()
    {
    }
    
	private void OnClicked_TestLevelUp()
	{
	}

	private void OnClicked_TestEvoReady()
	{
	}

	/// <summary>
	/// Removes the shown hero from the current party. It returns silently without a hero, without a
	/// current party, or when the hero is not a member, and slot 1 of party index 0 or 1 cannot be
	/// emptied, so a notice is shown instead.
	/// </summary>
	private void OnClicked_PartyExit()
	{
		if (_character == null)	return;
		if (P3GameMgr.Instance.partyListMgr.currentPartyMgr == null)	return;
		if (P3GameMgr.Instance.partyListMgr.currentPartyMgr.IsContainCharacter(_character.iSN) == false)	return;
		int characterSlotIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberSlotIndex(_character);

		P3PartyMgr _partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
		// The notice for party index 0 names it the PVP party; both notices point the player to
		// member replacement.
		if (_partyMgr.iPartyIndex == 0 && characterSlotIndex == 1)
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("PVP파티의 첫번째 슬롯 멤버는 파티에서 해제할 수 없습니다. 멤버 교체를 사용해주세요."), gameObject, "OnClicked_CloseMessage");
		else if (_partyMgr.iPartyIndex == 1 && characterSlotIndex == 1)
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("1번 파티의 첫번째 슬롯 멤버는 파티에서 해제할 수 없습니다. 멤버 교체를 사용해주세요."), gameObject, "OnClicked_CloseMessage");
		else
		{
			// Online, the whole party is resent with the leaving slot's serial replaced by 0 and
			// the other serials unchanged; formation flags map true to 1 and false to 2. Example:
			// leaving slot 3 sends aMemberSNs[1], aMemberSNs[2], 0, aMemberSNs[4].
			if (P3GlobalDatas.bUseServer == true)
			{
				// Serverwork
				_networkMgr.controller.ReqSetParty(
					_partyMgr.iPartyIndex
					, (characterSlotIndex == 1) ? 0 : _partyMgr.aMemberSNs[1]
					, (characterSlotIndex == 2) ? 0 : _partyMgr.aMemberSNs[2]
					, (characterSlotIndex == 3) ? 0 : _partyMgr.aMemberSNs[3]
					, (characterSlotIndex == 4) ? 0 : _partyMgr.aMemberSNs[4]
					, _partyMgr.Formation[1] ? 1 : 2
					, _partyMgr.Formation[2] ? 1 : 2
					, _partyMgr.Formation[3] ? 1 : 2
					, _partyMgr.Formation[4] ? 1 : 2
					);
			}
			else
			{
				// Off-line
				P3GameMgr.Instance.partyListMgr.currentPartyMgr.RemoveMemberBySN(_character.iSN);
				
				// Offline removal is applied locally first, then the displays are refreshed.
				PartyExitComplete();	// 파티 해제
				PanelTutorialMgr.CheckPartyMemberElementWarnning();
			}
		}
	}

	/// <summary>
	/// Refreshes the party display, then the detail buttons, because party membership decides
	/// whether unsummon, party change and party exit are visible.
	/// </summary>
	private void PartyExitComplete()
	{
		// Update UI
		P3GlobalDatas.UpdateParty();
		UpdateHeroDetailSubButtons();
		P3GlobalDatas.PanelCloseAfterAction();
	}
	#endregion
	
	#region Equip Slot
	/// <summary> 장신구 슬롯 클릭 </summary>
	private void OnClicked_EquipSlot(eEquipSlotType equipSlotType)
	{
		Debug.Log("OnClicked_EquipSlot : " + equipSlotType);

		// Stored before branching because OnClicked_OpenEquipSlot and OpenEquipSlotComplete read
		// this global rather than a parameter.
		P3GlobalDatas.currEquipSlotType = equipSlotType;

		// A locked slot opens the unlock dialog when the hero can extend it; otherwise it explains
		// why, with the ring text for Ring2 and the earring text for any other slot.
		if (_character.aEquipSlotLock[(int)equipSlotType] == true)
		{
			if(_character.CanExtendEquipSlot(equipSlotType))
				systemMessagePanelMgr.InitForEquipSlotOpen(_character, equipSlotType, gameObject, "OnClicked_OpenEquipSlot");
			else	// 잠금
				_SMMgr.ShowMessage(
					Util.NSL("장비 슬롯 사용 불가"),
					(equipSlotType == eEquipSlotType.Ring2) ? Util.NSL("반지 슬롯 확장은 5성 이상의 영웅들만 가능합니다.") : Util.NSL("귀걸이 슬롯 확장은 6성 이상의 영웅들만 가능합니다."),
					_SMMgr.gameObject, "CloseMessage"
				);
		}
		else
		{
			// Unlocked slots open the equip submenu only for Normal heroes; other hero types just
			// show the equipped item, and an empty slot does nothing.
			if(P3GlobalDatas.scriptMainSceneMgr != null && _character.tiCharacter.hero_type == (int)eHeroType.Normal)
				P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_ItemEquip", SendMessageOptions.DontRequireReceiver);
			else //eHeroType.Master, BossGauntlet, EtherExchange 영웅일 때 장착 불가능 한 것으로 간주
			{
				P3Item item = _character.aEquipSlots[(int)equipSlotType];
				if(item != null)
					SystemMsgMgr.Instance.ShowItemMessage(string.Empty, item, SystemMsgMgr.Instance.gameObject, "CloseMessage");
			}
		}
	}
	
	/// <summary>
	/// Confirm callback of the unlock dialog, which supplies currEquipSlotOpenMaterialCharacter;
	/// with no material hero it does nothing. Online, RES_OPEN_EQUIP_SLOT later finishes the work;
	/// offline, the steps below do it and call the same completion method.
	/// </summary>
	private void OnClicked_OpenEquipSlot()
	{
		if (P3GlobalDatas.currEquipSlotOpenMaterialCharacter == null)
		{
			return;
		}
		
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqOpenEquipSlot(_character.iSN, P3GlobalDatas.currEquipSlotOpenMaterialCharacter.iSN, P3GlobalDatas.currEquipSlotType);
		}
		else
		{
			// Offline charges the fixed constant, whereas the online path takes the new total from
			// res.current_gold.
			P3GameMgr.Instance.iGold -= P3Constant.GOLD_FOR_EQUIP_SLOT_OPEN;
			P3GlobalDatas.UpdateGold();
			P3GameMgr.Instance.RemoveCharacter(P3GlobalDatas.currEquipSlotOpenMaterialCharacter.iSN);

			_character.aEquipSlotLock[(int)P3GlobalDatas.currEquipSlotType] = false;
			
			OpenEquipSlotComplete();
		}		
	}
	
	/// <summary>
	/// Shared by the offline path and the server response. It redraws the slots, moves the effect
	/// onto the opened slot, then clears both slot globals, so it must run after everything that
	/// reads them.
	/// </summary>
	private void OpenEquipSlotComplete()
	{
		// update ui
		UpdateEquipSlotsInfo();
		
		// The effect takes the slot's x and y but keeps its own z, so its depth relative to the UI
		// does not change.
		Transform tr = aEquipItems[(int)P3GlobalDatas.currEquipSlotType].transform;
		psOpenEquipSlot.transform.position = new Vector3(tr.position.x, tr.position.y, psOpenEquipSlot.transform.position.z);

		// Simulate(0, true) restarts the system and its children at time zero, so each unlock
		// plays the effect from the start.
		psOpenEquipSlot.Simulate(0, true);
		psOpenEquipSlot.Play();
		
		P3GlobalDatas.currEquipSlotType = eEquipSlotType._None;
		P3GlobalDatas.currEquipSlotOpenMaterialCharacter = null;
	}
	#endregion //Equip Slot
	
	
	// 영웅 정보 초기화
	private void Reset()
	{
		// UI-Transform->Model-Transform으로 에니매이션 (work)
		if (_character != null && scriptHeroInfoMgr != null)
		{
			// Only when a hero is shown and the info manager is assigned is the view animated back
			// and _character cleared. Unity also calls a method named Reset in the editor when the
			// component is reset.
			scriptHeroInfoMgr.AniObjectToMgr();
			_character = null;
		}		

		// Exp Compose
		if (P3GlobalDatas.bGrowthSort == true)
			P3GlobalDatas.bGrowthSort = false;		
	}

	/// <summary>
	/// (외부) UI 초기화(외부에서 init 호출시 이 함수로 초기화)
	/// </summary>
	/// <param name='bEnter'>In/Out 효과 여부</param>
	public void Init(bool bEnter = true)
	{
		// Public entry point. Reset runs before _character is loaded, because Reset clears
		// _character.
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

		Reset();
		
		_character = P3GlobalDatas.currSelectedCharacter;

		// When the hero is in the current party, its slot index becomes the origin for
		// previous/next navigation; a result of 0 or less keeps the old index.
		if (_character != null && P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
		{
			int partyMemberSlotIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberSlotIndex(_character);
			if(partyMemberSlotIndex > 0)
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = partyMemberSlotIndex;

		}
		
		// New 플레그 제거
		if (_character != null)
			_character.DisableNewFlag();
		
		// 기본설정(영웅 진화시 HeroDetail Tab으로 설정)
		_currTabType = eTabType._None;
        // With _currTabType forced to _None, ProcTabButton always refreshes. A pending
        // nextHeroTabType is used once and then cleared, so the next Init falls back to the detail
        // tab.
        if (P3GlobalDatas.nextHeroTabType == eTabType._None)
        {
		    ProcTabButton(eTabType.HeroDetail);
        }
        else
        {
            ProcTabButton(P3GlobalDatas.nextHeroTabType);
            P3GlobalDatas.nextHeroTabType = eTabType._None;
        }
		
		// In Effect
		if (bEnter)
		{
			// The move list is cleared first so objects added by earlier Init calls are not kept
			// alongside the new ones.
			scriptEnterExitMgr.ClearMoveObjects();

			scriptEnterExitMgr.AddMoveObjects(scriptHeroInfoMgr.gameObject, false);	// 좌측 영웅정보 view
			scriptEnterExitMgr.AddMoveObjects(goHeroMenuRoot, false);					// 하단메뉴
			scriptEnterExitMgr.OnEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroDetail) ? false : true);
		}

		if(_character != null)
		{
			// Without a current party the method returns here, which also skips
			// UpdateHeroCursorButton.
			if(P3GameMgr.Instance.partyListMgr.currentPartyMgr == null)	return;

			P3PartyMgr _currentPartyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
			int characterSlotIndex = _currentPartyMgr.GetMemberSlotIndex(_character);

			// Only slot 1 of party index 1 gets the representative-hero wording; every other case
			// uses the plain change text.
			if(_currentPartyMgr.iPartyIndex == 1 && characterSlotIndex == 1)
				aLabelHeroChange.text = Util.NSL("대표영웅\n교체하기");
			else
				aLabelHeroChange.text = Util.NSL("교체하기");
		}

		// Recomputes arrow visibility from currSelectedPartyMemberSlotIndex as set above.
		UpdateHeroCursorButton();
	}
	
	/// <summary>
	/// Invoke looks the method up by name and runs it 0.1 seconds later; that method forces the
	/// detail tab and calls Init without the enter animation.
	/// </summary>
	public void ReInitAfterHeroEvolution()
	{
		base.Invoke("InvokeReInitAfterHeroEvolution", 0.1f);
	}
	
	private void InvokeReInitAfterHeroEvolution()
	{
		P3GlobalDatas.nextHeroTabType = eTabType.HeroDetail;
		Init(false);
	}
	
	#region Update UI
	/// <summary>
	/// The detail tab is the only one that redraws equipment, skills and sub buttons; the other
	/// tabs only reinitialize the hero info view.
	/// </summary>
	private void UpdateContents_HeroDetail()
	{
		scriptHeroInfoMgr.Init(_character);
		UpdateEquipSlotsInfo();
		UpdateSkillInfo();
		UpdateHeroDetailSubButtons();
	}

	private void UpdateContents_HeroExpCompose()
	{
		scriptHeroInfoMgr.Init(_character);
	}

	private void UpdateContents_HeroEnchant()
	{
		scriptHeroInfoMgr.Init(_character);
	}

	private void UpdateContents_HeroEvolution()
	{
		scriptHeroInfoMgr.Init(_character);
		// The evolution manager is reinitialized every time this tab is shown.
		scriptHeroEvolutionMgr.Init(this);
	}
	
	private void UpdateContents_HeroAwake()
	{
		scriptHeroInfoMgr.Init(_character);
	}

	
	#region Equip Slot
	/// <summary>
	/// Normal heroes get their slot grid; any other hero type gets the no-equipment label instead.
	/// </summary>
	private void UpdateEquipSlotsInfo()
	{
		if(_character.tiCharacter.hero_type == (int)eHeroType.Normal)
		{
			if(!goEquipSlotRoot.activeSelf)
				goEquipSlotRoot.SetActive(true);
			if(labelNoEquipMessage.gameObject.activeSelf)
				labelNoEquipMessage.gameObject.SetActive(false);

			for (int i = 1; i < 6; i++)	// 0: 사용하지 않음
			{
				if (aEquipItems[i] != null && aEquipItems[i].activeSelf)
				{
					// Each active slot from 1 to 5 gets its item, this object and the
					// OnClicked_EquipSlot callback name; inactive or unassigned slots are skipped.
					aEquipItems[i].GetComponentInChildren<UIItemIconMgr>().Init((eEquipSlotType)i, _character.aEquipSlots[i], gameObject, "OnClicked_EquipSlot");

					// 아이콘이 등록되어 있으면, 슬롯 이름을 지운다.
					if (aEquipItemSlotLabel[i] && _character.aEquipSlots[i] != null && _character.aEquipSlots[i].iIndex != 0)
						aEquipItemSlotLabel[i].enabled = false;
					else
						aEquipItemSlotLabel[i].enabled = true;

					// Locked slots show the lock icon, with CanExtendEquipSlot deciding its look,
					// and hide the slot name even if the step above showed it.
					if (_character.tiCharacter.hero_type != (int)eHeroType.Normal || _character.aEquipSlotLock[i]) // 잠금 슬롯일 때
					{
						aEquipItems[i].GetComponentInChildren<UIItemIconMgr>().ShowItemIconLock(_character.CanExtendEquipSlot((eEquipSlotType)i));
						if (aEquipItemSlotLabel[i])	aEquipItemSlotLabel[i].enabled = false;
					}
				}
			}
		}
		else 
		{
			if(goEquipSlotRoot.activeSelf)
				goEquipSlotRoot.SetActive(false);
			if(!labelNoEquipMessage.gameObject.activeSelf)
				labelNoEquipMessage.gameObject.SetActive(true);
		}
	}
	#endregion	// Equip Slot
	
	#region Skill
	/// <summary>
	/// Uses the same hero-type switch as the equipment view: Normal heroes show skill slots, other
	/// types show the no-skill label.
	/// </summary>
	private void UpdateSkillInfo()
	{
		if(_character.tiCharacter.hero_type == (int)eHeroType.Normal)
		{
			if(!goSkillSlotRoot.activeSelf)
				goSkillSlotRoot.SetActive(true);
			if(labelNoSkillMessage.gameObject.activeSelf)
				labelNoSkillMessage.gameObject.SetActive(false);

			// Only skill slots 1 and 2 are drawn, each with its icon, the OnClicked_SkillSlot
			// callback name and its skill name.
			for (int i = 1; i <= 2; i++)
			{
				aUISkillIconMgr[i].Init(i, _character.aSkill[i], true, gameObject, "OnClicked_SkillSlot");
				aLabelSkill[i].text = _character.GetSkillName(i);
			}
		}
		else 
		{
			if(goSkillSlotRoot.activeSelf)
				goSkillSlotRoot.SetActive(false);
			if(!labelNoSkillMessage.gameObject.activeSelf)
				labelNoSkillMessage.gameObject.SetActive(true);
		}
	}
	#endregion	//Skill
	
	#region Hero State
	/// <summary>
	/// Four independent rules, applied only when a hero is shown; with no hero, every button keeps
	/// its current state.
	/// </summary>
	private void UpdateHeroDetailSubButtons()
	{
		if(_character != null)
		{
			// Unsummon is hidden for party members, except while the tutorial runs.
			if (_character.IsPartyMember() && !PanelTutorialMgr.isRunning) {
				if (goButtonUnsummon.activeSelf)
					goButtonUnsummon.SetActive(false);
			} else {
				if (!goButtonUnsummon.activeSelf)
					goButtonUnsummon.SetActive(true);
			}

			// Party change and party exit appear only for members of the current party.
			if (P3GameMgr.Instance.partyListMgr.currentPartyMgr != null && P3GameMgr.Instance.partyListMgr.currentPartyMgr.IsContainCharacter(_character.iSN))
			{
				if (!goButtonPartyMemberChange.activeSelf)
					goButtonPartyMemberChange.SetActive(true);
				if (!goButtonPartyExit.activeSelf)
					goButtonPartyExit.SetActive(true);
			}
			else
			{
				if (goButtonPartyMemberChange.activeSelf)
					goButtonPartyMemberChange.SetActive(false);
				if (goButtonPartyExit.activeSelf)
					goButtonPartyExit.SetActive(false);
			}
			
			// Ether conversion is offered only to Normal heroes that are not party members.
			if (_character.IsPartyMember() || _character.tiCharacter.hero_type != (int)eHeroType.Normal)
			{
				if (goButtonEtherConvert.activeSelf)
					goButtonEtherConvert.SetActive(false);
			}
			else
			{
				if (!goButtonEtherConvert.activeSelf)
					goButtonEtherConvert.SetActive(true);
			}
			
			// Element conversion appears only for EtherExchange heroes.
			if (_character.tiCharacter.hero_type == (int)eHeroType.EtherExchange)
			{
				if (!goButtonEtherElementConvert.activeSelf)
					goButtonEtherElementConvert.SetActive(true);
			}
			else
			{
				if(goButtonEtherElementConvert.activeSelf)
					goButtonEtherElementConvert.SetActive(false);
			}
		}
	}
	#endregion	// Hero State
	#endregion	// Update UI
	
	/// <summary>
	/// 패널 퇴장(Exit Effect 호출) : 패널 닫을 때 사용
	/// </summary>
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		// targetObject and targetFunc are handed to the exit manager unchanged.
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}
	
	/// <summary>
	/// Shared close callback for message boxes; it also clears bGrowthSort.
	/// </summary>
	private void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
		P3GlobalDatas.bGrowthSort = false;
	}	
	
	/// <summary>
	/// Reached from the three result-dialog callbacks; it closes the message, clears bGrowthSort
	/// and runs the global post-close action.
	/// </summary>
	private void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();
		P3GlobalDatas.bGrowthSort = false;
		P3GlobalDatas.PanelCloseAfterAction();
	}
	#region Useable Item
	/// <summary>
	/// A display-only item of code 1 is built for the message boxes. The cost is one item per hero
	/// level, so the hero's level is checked against the stock.
	/// </summary>
	private void OnClicked_ExpUp()
	{
		P3Item expUpItem = new P3Item();
		expUpItem.Set(1, 0, 0, 1);

		// 대표 영웅에 해당 레벨이 최대인 경우
		if (_character.iLevel >= _character.iMaxLevel)
		{
			_SMMgr.ShowItemMessage(Util.NSL("사용 불가"), Util.NSL("(현재 영웅이 최대 레벨입니다.)"), expUpItem, gameObject, "OnClicked_CloseMessage");
			return;
		}
		
		// Example: a level 12 hero needs 12 items; with 10 in stock the shortage message shows 12.
		int expUpItemCount = P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount(1);
		
		if ((int)_character.iLevel > expUpItemCount)	// 보유하고 있지 않은 경우
		{
			_SMMgr.ShowItemMessage(
				Util.NSL("사용 불가"),
				string.Format(Util.NSL("대표 영웅에게 사용하려면 {0}개(레벨당 1개)가 필요합니다."), _character.iLevel), expUpItem, gameObject, "OnClicked_CloseMessage");
			return;
		}
		
		// 0.099999994 is just under 0.1, so the preview shows about a tenth of the level-up
		// requirement: 1000 gives 99.999994, rounded to 100. The percentage in the text is a fixed
		// 10.
		int incrRate = Mathf.RoundToInt(_character.GetLevelUpExpValue() * 0.099999994f);
		_SMMgr.ShowItemMessage(Util.NSL("사용하기"), string.Format(Util.NSL("{0}개를 사용하면 레벨업에 필요한 경험치의 {1}%({2})가 증가합니다.\n사용하시겠습니까?"), _character.iLevel, 10, incrRate), expUpItem, gameObject, "OnClicked_UseExpUpOK", "OnClicked_CloseMessage");
	}
	
	/// <summary>
	/// Confirm callback; it does nothing when CloseMessage returns false.
	/// </summary>
	private void OnClicked_UseExpUpOK()
	{
		if (_SMMgr.CloseMessage() == false)
			return;
		
		// Stock is checked again at confirm time, using the same rule as OnClicked_ExpUp.
		int hasCount = P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount(1);
		
		if ((int)_character.iLevel > hasCount)	// 보유하고 있지 않은 경우
		{
			return;
		}

		if (P3GlobalDatas.bUseServer)
		{
			// Online, only the serial of the item returned by GetItem(1) and the hero serial are
			// sent; the inventory change comes from RES_INVENTORY_ITEM_USE.
			P3Item item = P3GameMgr.Instance.invenMgr.GetItem(1);
			if (item == null)
			{				
				return;
			}
			_networkMgr.controller.ReqInventoryItemUse(item.iSN, _character.iSN);

			Debug.Log("NSend ReqInventoryItemUse. HeroSN:" + _character.iSN + ", " + "EXP_UP" + ", ItemSN:" + item.iSN + " ");
		}
		else
		{
			P3Item tmpExpUpItem = new P3Item();
			// The third Set argument is the hero level, matching the per-level cost checked above.
			tmpExpUpItem.Set(1, 0, (int)_character.iLevel);
			
			// 아이템 차감 후 경험치 증가
			if (P3GameMgr.Instance.invenMgr.RemoveItem(tmpExpUpItem) == false)
			{
				_SMMgr.ShowMessage(Util.NSL("아이템 사용 실패"), Util.NSL("아이템 사용이 실패했습니다."), gameObject, "OnClicked_CloseMessage");
				return;
			}
			
			// Offline gain is a rounded tenth of the requirement plus one: 1000 gives 100, then
			// 101; a requirement of 4 rounds to 0 and still gains 1.
			int incrRate = Mathf.RoundToInt(_character.GetLevelUpExpValue() * 10.0f * 0.01f);
			incrRate ++;	// 낮은 확률로의 경험치 변화 방지
			_character.iExp += incrRate;
			
			_SMMgr.ShowMessage(string.Format(Util.NSL("{0} 사용 완료"), tmpExpUpItem.tiItem.NSL_name()), string.Format(Util.NSL("{0}\n영웅의 경험치가 {1} 증가하였습니다."), P3String.GetCharacterFullName(_character), incrRate), gameObject, "OnClicked_CloseMessage");
			
			// 로컬 정보(경험치 텍스트, 경험치 바) 갱신
			UseExpUpOkComplete();
		}
	}
	
	/// <summary>
	/// Called by both offline use and the server item-use response. After refreshing the bar, the
	/// hero levels up at most once when iExp reaches GetLevelUpExpValue; online this only logs,
	/// offline it calls ProcLevelUp and shows the result.
	/// </summary>
	private void UseExpUpOkComplete()
	{
		// 로컬 정보(경험치 텍스트, 경험치 바) 갱신
		scriptHeroInfoMgr.UpdateExpInfo();
		
		// 레벨업 가능
		if (_character.iExp >= _character.GetLevelUpExpValue())
		{
			if (P3GlobalDatas.bUseServer == true)
			{
				// Server: 레벨업 요청
				Debug.Log("NSend ReqLevelUp. HeroSN:" + _character.iSN);
			}
			else
			{
				// Off-line: 라벨업 처리 후 결과 출력
				_character.ProcLevelUp(false, false);
				ProcLevelUpComplete();
			}
		}
	}
	
	/// <summary>
	/// The level-up dialog gets retry callbacks by name, then name, stats and exp are redrawn.
	/// </summary>
	private void ProcLevelUpComplete()
	{
		_SMMgr.ShowHeroLevelUpMessage(
			_character,
			false,
			false,
			gameObject,
			"OnClicked_RetryHeroLevelUpByCash",
			"OnClicked_RetryHeroLevelUpByGold",
			"OnClicked_CloseMessage");
		
		// 로컬 정보(해당 영웅 상태/경험치 텍스트, 경험치 바) 갱신
		scriptHeroInfoMgr.UpdateHeroName();		// 이름(접속 레벨) 업데이트
		scriptHeroInfoMgr.UpdateStatInfo();		// 상단의 영웅 정보(HP, 공격력, 방어력 등) 업데이트
		scriptHeroInfoMgr.UpdateExpInfo();		// 상단의 영웅 정보(경험치) 업데이트
		// Every party is refreshed because the leveled hero may be a member of any of them.
		P3GlobalDatas.UpdateAllParty();
	}
	#endregion

	#region Ether Hero
	/// <summary>
	/// Client-side gate before the confirm panel: grade 6 or higher and any party membership are
	/// refused with a message.
	/// </summary>
	public void OnClicked_EtherConvert()
	{
		// 대상 영웅 없음
		if (_character == null)	return;
		
		// 에테르 변환이 불가능한 환경 검토
		if (_character.tiCharacter.grade >= 6)
		{
			_SMMgr.ShowMessage(Util.NSL("에테르 변환"), Util.NSL("에테르 변환할 수 없는 등급의 영웅입니다."), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		// This asks the party list about all parties, not just the current one.
		if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(_character.iSN))
		{
			_SMMgr.ShowMessage(Util.NSL("에테르 변환"), Util.NSL("파티 중인 영웅은 에테르 변환할 수 없습니다."), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		// 통과(검증 문구 출력)
		P3GlobalDatas.scriptMainSceneMgr.systemMessagePanelMgr.InitForHeroConvert(_character, gameObject, "OnClicked_EtherConvertOk", "OnClicked_EtherConvertCancel");
	}
	
	/// <summary>
	/// Offline only warns; conversion is applied only from the RES_ETHER_CONVERTION response.
	/// </summary>
	private void OnClicked_EtherConvertOk()
	{
		_SMMgr.CloseMessage();
		
		if (P3GlobalDatas.bUseServer == false)
		{
			_SMMgr.ShowWarnningMessage_OfflineVersion();
			return;
		}
		
		// Send
		_networkMgr.controller.ReqEtherConvertion(_character.iSN);
	}
	
	private void OnClicked_EtherConvertCancel()
	{
		_SMMgr.CloseMessage();
	}
	
	/// <summary>
	/// Ether Hero를 에테르로 변환
	/// </summary>
	private void EtherConvertComplete()
	{
		// 영웅 관련 정보 처리
		P3Character newCharacter = _character;
		// The hero is kept in a local because _character is cleared before RemoveCharacter needs
		// its serial.
		_character = null;			// 영웅 정보 삭제
		P3GlobalDatas.currSelectedCharacter = null; 
		P3GameMgr.Instance.RemoveCharacter(newCharacter.iSN);		// 영웅 소환 취소
		
		// 재화 표시 업데이트
		P3GlobalDatas.UpdateGold();
		
		// 대표 영웅을 레벨 등에서 변경시 파티 정보에 변경 될 수 있으므로, 파티전체 정보를 갱신
		P3GlobalDatas.UpdateAllParty();
	}
	
	/// <summary>
	/// Only EtherExchange heroes under grade 6 pass. The target element global is reset to _None
	/// before the dialog opens, so the dialog starts with no element chosen.
	/// </summary>
	public void OnClicked_ChangeEtherElement()
	{
		// 대상 영웅 없음
		if (_character == null)
			return;
		
		// 에테르 속성 변환이 불가능한 영웅종류 검토
		if (_character.tiCharacter.hero_type != (int)eHeroType.EtherExchange)
		{
			_SMMgr.ShowMessage(Util.NSL("속성 변환"), Util.NSL("속성 변환할 수 없는 종류의 영웅입니다."), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		// Same grade limit as ether conversion: grade 6 and above are refused.
		if (_character.tiCharacter.grade >= 6)
		{
			_SMMgr.ShowMessage(Util.NSL("속성 변환"), Util.NSL("속성 변환할 수 없는 등급의 영웅입니다."), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		// 변환할 속성(다른 현재 속성)을 선택하도록 함
		P3GlobalDatas.currChangeEtherElementTargetType = eElement._None;
		
		// 속성 변환 메시지박스 초기화
		P3GlobalDatas.scriptMainSceneMgr.systemMessagePanelMgr.InitForChangeEtherElement(_character, gameObject, "OnClicked_ChangeEtherElementOk", "OnClicked_ChangeEtherElementCancel");
	}
	
	/// <summary>
	/// Sends whatever element the dialog left in currChangeEtherElementTargetType; offline only
	/// warns.
	/// </summary>
	private void OnClicked_ChangeEtherElementOk()
	{
		_SMMgr.CloseMessage();		
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqChangeEtherElement(_character.iSN, P3GlobalDatas.currChangeEtherElementTargetType);
		}
		else
		{
			_SMMgr.ShowWarnningMessage_OfflineVersion();
		}
	}
	
	private void OnClicked_ChangeEtherElementCancel()
	{
		_SMMgr.CloseMessage();
	}
	
	/// <summary>
	/// Ether Hero의 속성 변환(변환권 차감 처리)
	/// </summary>
	private void EtherElementChangeComplete()
	{
		// 영웅 관련 정보 처리
		P3Character newCharacter = _character;
		// Same removal pattern as EtherConvertComplete: the serial is kept in a local before
		// _character is cleared.
		_character = null;			// 영웅 정보 삭제
		P3GlobalDatas.currSelectedCharacter = null;
		P3GameMgr.Instance.RemoveCharacter(newCharacter.iSN);		// 영웅 소환 취소
		
		// 재화 표시 업데이트
		P3GlobalDatas.UpdateGold();
		
		// 대표 영웅을 레벨 등에서 변경시 파티 정보에 변경 될 수 있으므로, 파티전체 정보를 갱신
		P3GlobalDatas.UpdateAllParty();
	}	
	#endregion

	#region Unsummon Hero
	/// <summary>
	/// Party members in any party are refused.
	/// </summary>
	private void OnClicked_Unsummon()
	{
		// 대상 영웅 없음
		if (_character == null)	return;
		
		// 소환해제가 불가능한 영웅종류 검토
		if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(_character.iSN))
		{
			_SMMgr.ShowMessage(Util.NSL("소환해제"), Util.NSL("파티 중인 영웅은 소환 해제할 수 없습니다."), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		// 한번 더 확인이 필요한 경우
		if (_character.tiCharacter.grade > 3)
		{
			// Heroes above grade 3 get an extra yes/no step before the common confirmation; lower
			// grades go straight to it.
			_SMMgr.ShowMessage(Util.NSL("소환해제"), Util.NSL("3등급 이상의 영웅입니다.\n계속하시겠습니까?"), gameObject, "OnClicked_UnsummonCheckOK", "OnClicked_CloseMessage");
			return;
		}
		
		// 통과(검증 문구 출력)
		OnClicked_UnsummonCheckOK();
	}
	
	/// <summary>
	/// The first prompt is closed before the final confirmation opens; its OK callback is
	/// OnClicked_UnsummonOk.
	/// </summary>
	private void OnClicked_UnsummonCheckOK()
	{
		_SMMgr.CloseMessage();
		_SMMgr.ShowMessage(
			Util.NSL("소환해제"),
			string.Format(
				Util.NSL("{0} 소환 해제하시겠습니까?\n\n(소환해제로 골드, 정수, 영혼, 강화석 획득 가능)"),
				Util.JOSA(P3String.GetCharacterFullName(_character), "를"),
				_character.tiCharacter.sell_price),
			gameObject,
			"OnClicked_UnsummonOk",
			"OnClicked_CloseMessage");
	}
	
	/// <summary>
	/// Online waits for RES_HERO_OUT. Offline builds its own response and runs the same completion
	/// as a server success.
	/// </summary>
	private void OnClicked_UnsummonOk()
	{
		_SMMgr.CloseMessage();
		
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqHeroOut(_character.iSN);
		}
		else
		{
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("오프라인에서는 100골드만 획득합니다."), _SMMgr.gameObject, "CloseMessage");

			// The offline response always reports 100 gold gained, and current_gold is the local
			// gold plus 100.
			ResHeroOut res = new ResHeroOut();
			// Takes the serial from the globally selected hero, which Init copies into _character.
			res.hero_sn = P3GlobalDatas.currSelectedCharacter.iSN;
			res.gain_gold = 100;
			res.current_gold = (int)P3GameMgr.Instance.iGold + 100;
			NProc_UnsummonComplete(res);
		}
	}
	#endregion

	/// <summary>
	/// 소환해제 요청 결과 처리
	/// </summary>
	private void NProc_UnsummonComplete(ResHeroOut res)
	{
		// P3GameMgr applies the result and fills the reward and the gold-only flag by ref.
		// currSelectedCharacter is read for the dialog before both hero references are cleared.
		P3BattleBoxReward br = new P3BattleBoxReward();
		bool isGetGoldOnly = false;
		P3GameMgr.Instance.NProc_UnsummonComplete(res, ref br, ref isGetGoldOnly);
		
		// Without a reward type no dialog opens, so ShowUnsummonResultComplete and the panel close
		// it triggers do not run.
		if (br.battleRewardType != eBattleRewardType._None)
		{
			systemMessagePanelMgr.InitForUnsummonResult(P3GlobalDatas.currSelectedCharacter, br, isGetGoldOnly, gameObject, "ShowUnsummonResultComplete");
		}
		
		// 영웅 관련 정보 처리
		_character = null;
		P3GlobalDatas.currSelectedCharacter = null;
	}

	#region Ether Convert
	/// <summary>
	/// 에테르 변환 요청 결과 처리
	/// </summary>
	private void NProc_ResEtherConvertionComplete(ResEtherConvertion res)
	{
		// Same pattern as the unsummon completion: P3GameMgr fills the reward by ref, a dialog
		// opens only for a set reward type, then the hero references are cleared.
		P3BattleBoxReward br = new P3BattleBoxReward();
		bool isGetGoldOnly = false;
		P3GameMgr.Instance.NProc_ResEtherConvertionComplete(res, ref br, ref isGetGoldOnly);
		
		if (br.battleRewardType != eBattleRewardType._None)
		{
			systemMessagePanelMgr.InitForEtherConvert(P3GlobalDatas.currSelectedCharacter, br, isGetGoldOnly, gameObject, "ShowEtherConvertResultComplete");
		}
		
		// 영웅 관련 정보 처리
		_character = null;
		P3GlobalDatas.currSelectedCharacter = null;
	}
	
	/// <summary>
	/// 속성 변환 요청 결과 처리
	/// </summary>
	private void NProc_ResChangeEtherElementComplete(ResChangeEtherElement res)
	{
		// Mirrors the ether-convert completion, with the element-change dialog and its own close
		// callback.
		P3BattleBoxReward br = new P3BattleBoxReward();
		bool isGetGoldOnly = false;
		P3GameMgr.Instance.NProc_ResChangeEtherElementComplete(res, ref br, ref isGetGoldOnly);
		
		if (br.battleRewardType != eBattleRewardType._None)
		{
			systemMessagePanelMgr.InitForChangeEtherElement(P3GlobalDatas.currSelectedCharacter, br, isGetGoldOnly, gameObject, "ShowChangeEtherElementResultComplete");
		}
		
		// 영웅 관련 정보 처리
		_character = null;
		P3GlobalDatas.currSelectedCharacter = null;
	}	
	#endregion

	#region Result Completed (Message Closed)
	/// <summary>
	/// The result dialogs call these by name when they close; all three close the panel.
	/// </summary>
	private void ShowUnsummonResultComplete()
	{
		OnClicked_ClosePanel();
	}
	
	private void ShowEtherConvertResultComplete()
	{
		OnClicked_ClosePanel();
	}
	
	private void ShowChangeEtherElementResultComplete()
	{
		OnClicked_ClosePanel();
	}
	#endregion

	#region Hero Awaken
	/// <summary>
	/// Called with the chosen material hero, which is kept for checking the server reply.
	/// </summary>
	public void ProcHeroAwaken(P3Character materialCharacter)
	{
		_materialCharacter = materialCharacter;
		
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqHeroWakeUp(_character.iSN, _materialCharacter.iSN);
		}
		else
		{
			// Offline awakening takes awaken_cost from gold, removes the material hero and raises
			// iAwakenLevel by exactly one before recomputing stats.
			P3GameMgr.Instance.iGold -= _character.tiCharacterAwaken.awaken_cost;
			P3GlobalDatas.UpdateGold();
			
			P3GameMgr.Instance.RemoveCharacter(materialCharacter.iSN);
			
			_character.iAwakenLevel++;
			_character.UpdateStat();
			
			scriptHeroAwakenMgr.HeroAwakenComplete();
		}
	}
	#endregion

	#region Hero Cursor Button
	/// <summary>
	/// Searches down from the current slot for the nearest filled slot and assigns each candidate
	/// straight to _character. It returns if nothing is found or the found hero is already
	/// selected.
	/// </summary>
	public void OnClicked_ShowPreviousCharacter()
	{
		int prevIndex = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
		int loopCount = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
		
		for (int i = loopCount; i >= 1; i--)
		{
			// The clamp to 1..4 keeps the index in range, so from slot 1 the search only rechecks
			// slot 1. Example: from slot 3 with slot 2 empty it checks 2, then 1.
			prevIndex = Mathf.Clamp(prevIndex - 1, 1, 4);
			_character = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(prevIndex);
			
			if (_character != null)
				break;
		}
		
		if (_character == null)
			return;
		
		// Reselecting the current hero stops here, before Reset.
		if (P3GlobalDatas.currSelectedCharacter == _character)
			return;
		
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
		
		Reset();
		
		if (P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
		{
			// Fetched again because Reset has just cleared _character.
			_character = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(prevIndex);
			if (_character != null)
			{
				P3GlobalDatas.currSelectedCharacter = _character;
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = prevIndex;
			}					
		}
		
		// New 플레그 제거
		if (_character != null)
			_character.DisableNewFlag();
		
		// 기본설정(영웅 진화시 HeroDetail Tab으로 설정)
		_currTabType = eTabType._None;
        if (P3GlobalDatas.nextHeroTabType == eTabType._None)
        {
		    ProcTabButton(eTabType.HeroDetail);
        }
        else
        {
            ProcTabButton(P3GlobalDatas.nextHeroTabType);
            P3GlobalDatas.nextHeroTabType = eTabType._None;
        }

		UpdateHeroCursorButton();
	}

	/// <summary>
	/// A downward search like the one above, but clamped to 0..4, so slot 0 is probed too. It
	/// returns true when no hero is found; from slot 1 it probes slot 0 twice.
	/// </summary>
	public bool IsPreviousEnd() {
		int prevIndex = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
		int loopCount = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
		P3Character tmpCharacter = null;

		for (int i = loopCount; i >= 0; i--)
		{
			prevIndex = Mathf.Clamp(prevIndex - 1, 0, 4);
			tmpCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(prevIndex);
			
			if (tmpCharacter != null)
				break;
		}

		if (tmpCharacter == null){
			return true;
		}
		return false;
	}

	/// <summary>
	/// An upward search clamped to 1..5 that returns true when no hero is found. Example: from slot
	/// 2 the loop runs four times and probes 3, 4, 5, then 5 again.
	/// </summary>
	public bool IsNextEnd() {
		int nextIndex = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
		int loopCount = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
		P3Character tmpCharacter = null;

		for (int i = loopCount; i <= 5; i++)
		{
			nextIndex = Mathf.Clamp(nextIndex + 1, 1, 5);
			tmpCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(nextIndex);
			
			if (tmpCharacter != null)
				break;
		}

		if (tmpCharacter == null){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each arrow is shown only when its search finds a hero; the activeSelf checks avoid redundant
	/// SetActive calls.
	/// </summary>
	public void UpdateHeroCursorButton() {
		if (IsPreviousEnd()) {
			if (goPreviousHero.activeSelf)
				goPreviousHero.SetActive(false);
		} else {
			if (!goPreviousHero.activeSelf)
				goPreviousHero.SetActive(true);
		}

		if (IsNextEnd()) {
			if (goBackHero.activeSelf)
				goBackHero.SetActive(false);
		} else {
			if (!goBackHero.activeSelf)
				goBackHero.SetActive(true);
		}
	}

	/// <summary>
	/// The upward counterpart of OnClicked_ShowPreviousCharacter. Unlike that handler, it also
	/// updates the change-button label.
	/// </summary>
	public void OnClicked_ShowNextCharacter()
	{
		int nextIndex = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
		int loopCount = P3GlobalDatas.currSelectedPartyMemberSlotIndex;

		for (int i = loopCount; i <= 4; i++)
		{
			// Clamped to 1..4, so from slot 4 the search only rechecks slot 4, which is the
			// selected hero, and the method returns.
			nextIndex = Mathf.Clamp(nextIndex + 1, 1, 4);
			_character = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(nextIndex);

			if (_character != null)
				break;
		}
		
		if (_character == null) {
			return;
		}
		
		// Reselecting the current hero stops here, before Reset.
		if (P3GlobalDatas.currSelectedCharacter == _character) {
			return;
		}
		
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
		
		Reset();
		
		if (P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
		{
			_character = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(nextIndex);
			if (_character != null)
			{
				P3GlobalDatas.currSelectedCharacter = _character;
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = nextIndex;
			}					
		}
		
		// New 플레그 제거
		if (_character != null)
			_character.DisableNewFlag();
		
		// 기본설정(영웅 진화시 HeroDetail Tab으로 설정)
		_currTabType = eTabType._None;
        if (P3GlobalDatas.nextHeroTabType == eTabType._None)
        {
		    ProcTabButton(eTabType.HeroDetail);
        }
        else
        {
            ProcTabButton(P3GlobalDatas.nextHeroTabType);
            P3GlobalDatas.nextHeroTabType = eTabType._None;
        }

		// Same label rule as Init; without a current party the method returns before updating the
		// arrows.
		if(_character != null)
		{
			if(P3GameMgr.Instance.partyListMgr.currentPartyMgr == null)	return;
			
			P3PartyMgr _currentPartyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
			int characterSlotIndex = _currentPartyMgr.GetMemberSlotIndex(_character);
			
			if(_currentPartyMgr.iPartyIndex == 1 && characterSlotIndex == 1)
				aLabelHeroChange.text = Util.NSL("대표영웅\n교체하기");
			else
				aLabelHeroChange.text = Util.NSL("교체하기");
		}

		UpdateHeroCursorButton();
	}
	#endregion Hero Cursor Button

	#region RecvEvent
	/// <summary>
	/// Registered in OnEnable. Parameter 1 holds the serialized payload and parameter 2 the opcode.
	/// Each case deserializes its own response type, then either applies a success or maps the
	/// result code to localized text; unlisted codes leave that text empty.
	/// </summary>
	public void RecvEvent(ExitGames.Client.Photon.OperationResponse response)
	{
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)1]);
		int opcode = (int)response.Parameters[(byte)2];
		
		switch (opcode)
		{
		#region 사용한 아이템
		case eFRW_PROTOCOL.RES_INVENTORY_ITEM_USE:
		{
			//----------------------------
			// RES_INVENTORY_ITEM_USE
			//----------------------------
			ResInventoryItemUse res = P3ProtoBufSerializer.Deserialize<ResInventoryItemUse>(stream);
			Debug.Log("RES_INVENTORY_ITEM_USE result =[" + res.result + "]");
			
			if (res.result == ResInventoryItemUse.ResultCode.Success)
			{
				// A success with no use_item list ends here without any UI update.
				if (res.use_item == null)
					break;

				int useItemCode = 0;
				P3Item tmpItem = new P3Item();
				// Every entry with a nonzero code is removed from the inventory. useItemCode keeps
				// the last such code, and tmpItem ends up set from the last entry, which names the
				// item in the exp message.
				foreach(dralelor.Item item in res.use_item) {
					tmpItem.Set(item);
					if(item.code != 0){
						P3GameMgr.Instance.invenMgr.NProc_RemoveItem(item);
						useItemCode = item.code;

						Debug.Log("NRecv ResInventoryItemUse. HeroSN:" + res.hero.sn + ", Item:" + item.sn + "," + item.code + "," + item.count);
					}
				}

				// 사용한 아이템 별 이후 처리
				string itemUsedText = string.Empty;
				// The hero-targeted cases ignore responses for any hero other than _character.
				switch (useItemCode)
				{
				// 영웅 경험치
				case 1:
				{
					// 목표로 지정한 영웅 레벨업. 파티 체크하지 않으므로 기타 파티의 영웅들에게 사용 되지 않을 수 있음.
					if (res.hero.sn != _character.iSN)	break;
					itemUsedText = "EXP_UP";
					
					// The gain is server exp minus local exp, taken before the overwrite: local
					// 250 and server 351 shows 101.
					int tmpIncreaseValue = res.hero.exp - _character.iExp;
					_character.iExp = res.hero.exp;
					
					_SMMgr.ShowMessage(
						string.Format(Util.NSL("{0} 사용 완료"), tmpItem.tiItem.NSL_name()),
						string.Format(Util.NSL("{0}\n영웅의 경험치가 {1} 증가하였습니다."), P3String.GetCharacterFullName(_character), tmpIncreaseValue),
						gameObject, "OnClicked_CloseMessage");

					// 로컬 정보(경험치 텍스트, 경험치 바) 갱신
					UseExpUpOkComplete();
					break;
				}
				
				// 영웅 슬롯 증가
				case 50:
				{
					// res.hero가 null
					itemUsedText = "ADD_SLOT";
					// This case updates only the slot count from current_hero_slot and never reads
					// res.hero.
					P3GameMgr.Instance.iCurrentCharacterSlotCount = res.current_hero_slot;
					break;
				}
					
				// 영웅 초기화(소환 해제)
				case 37:
				{
					// 목표로 지정한 영웅 소환해제. 파티 체크하지 않으므로 기타 파티의 영웅들에게 사용 되지 않을 수 있음.
					if (res.hero.sn != _character.iSN)	break;
					itemUsedText = "DISMISS_CHARACTER";
					
					// 영웅 제거
					P3GameMgr.Instance.RemoveCharacter(res.hero.sn);
				
					// 현재 패널(Hero)에서의 사용 아이템(보석)의 경우, 아이템 소모 뿐만이 아니라, 소환 해제가 같이 이루어 짐
					P3GameMgr.Instance.iJewel = res.current_cash;
					
					break;
				}
					
				case 51:
				{
					// 목표로 지정한 영웅 레벨 다운, 파티 체크하지 않으므로 기타 파티의 영웅들에게 사용 되지 않을 수 있음.
					if (res.hero.sn != _character.iSN)	break;
					itemUsedText = "LEVEL_DOWN";
					
					_character.NProc_LevelDown(res.hero);

					break;
				}
				}	// switch(useItemCode)
				
				Debug.Log("RES_INVENTORY_ITEM_USE : " + itemUsedText);
			}
			else
			{
				// Any result code not listed below shows the error box with an empty message.
				string resultMsg = string.Empty;
				switch (res.result)
				{
				case ResInventoryItemUse.ResultCode.Fail_Exception:				resultMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");		break;
				case ResInventoryItemUse.ResultCode.Fail_Invalide_Data:			resultMsg = Util.NSL("아이템을 찾을 수 없습니다.");				break;
				case ResInventoryItemUse.ResultCode.Fail_Not_For_Function:		resultMsg = Util.NSL("아이템을 사용할 수 없습니다.");			break;
				case ResInventoryItemUse.ResultCode.Fail_Hero_Level_MAX:		resultMsg = Util.NSL("영웅의 레벨이 최대입니다.");				break;
				case ResInventoryItemUse.ResultCode.Fail_Lack:					resultMsg = Util.NSL("아이템이 부족합니다.");					break;
				case ResInventoryItemUse.ResultCode.Fail_Hero_Slot_MAX:			resultMsg = Util.NSL("영웅 슬롯이 최대입니다.");				break;
				case ResInventoryItemUse.ResultCode.Fail_Hero_Current_Not_Found:resultMsg = Util.NSL("대표 영웅을 찾을 수 없습니다.");			break;
				case ResInventoryItemUse.ResultCode.Fail_Hero_Not_Found:		resultMsg = Util.NSL("영웅을 찾을 수 없습니다.");				break;		// 목표 영웅을 잘못 지정한 상태로 호출이 발생한 점
				case ResInventoryItemUse.ResultCode.Fail_HERO_Level:			resultMsg = Util.NSL("레벨이 부족합니다.");					break;		// 영웅 초기화를 진행하는 레벨 조건보다 레벨이 부족
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("아이템 사용 실패"), resultMsg, false);
			}
			break;
		}
		#endregion
		
		#region 소환해제
		case eFRW_PROTOCOL.RES_HERO_OUT:
		{
			//================================
			// RES_HERO_OUT
			//================================
			ResHeroOut res = P3ProtoBufSerializer.Deserialize<ResHeroOut>(stream);
			Debug.Log("RES_HERO_OUT result =[" + res.result + "]");
			
			if (res.result == ResHeroOut.ResultCode.Success)
			{
				// A serial mismatch is only logged; completion still runs with the response.
				if (res.hero_sn != _character.iSN)
				{
					Debug.Log("@@@ RES_HERO_OUT. res.hero_sn != _character.iSN");
				}
				
				NProc_UnsummonComplete(res);
			}
			else
			{
				string resultMsg = string.Empty;
				switch (res.result)
				{
				case ResHeroOut.ResultCode.Fail_Exception:		resultMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");	break;
				case ResHeroOut.ResultCode.Fail_Invalide_Data:	resultMsg = Util.NSL("데이터에 문제가 있습니다.");			break;
				case ResHeroOut.ResultCode.Fail_Hero_Not_Found:	resultMsg = Util.NSL("영웅을 찾을 수 없습니다.");			break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("소환해제 실패"), resultMsg, false);
			}
			break;
		}
		#endregion
		
		#region 장비 슬롯 봉인 해제
		case eFRW_PROTOCOL.RES_OPEN_EQUIP_SLOT:	//133
		{
			//================================
			// RES_OPEN_EQUIP_SLOT
			//================================
			ResOpenEquipSlot res = P3ProtoBufSerializer.Deserialize<ResOpenEquipSlot>(stream);
			Debug.Log("RES_OPEN_EQUIP_SLOT result =[" + res.result + "]");
			
			if (res.result == ResOpenEquipSlot.ResultCode.Success)
			{
				if (res.hero_sn != _character.iSN)
				{
					Debug.Log("@@@ RES_OPEN_EQUIP_SLOT. res.hero_sn != _character.iSN");
				}
				
				// Gold is replaced by the server total rather than reduced locally.
				P3GameMgr.Instance.iGold = res.current_gold;
				P3GlobalDatas.UpdateGold();
				
				P3GameMgr.Instance.RemoveCharacter(res.material_hero_sn);
				
				// The slot unlocked here comes from res.slot, while OpenEquipSlotComplete places
				// the effect using the currEquipSlotType set at click time.
				_character.aEquipSlotLock[(int)res.slot] = false;
				
				OpenEquipSlotComplete();
			}
			else
			{
				string resultMsg = string.Empty;
				switch (res.result)
				{
				case ResOpenEquipSlot.ResultCode.Fail_Exception:			resultMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");		break;
				case ResOpenEquipSlot.ResultCode.Fail_Invalide_Data:		resultMsg = Util.NSL("데이터에 문제가 있습니다.");				break;
				case ResOpenEquipSlot.ResultCode.Fail_Slot_Not_Found:		resultMsg = Util.NSL("장비 슬롯을 찾을 수 없습니다.");			break;
				case ResOpenEquipSlot.ResultCode.Fail_SLot_Already_Open:	resultMsg = Util.NSL("이미 봉인 해제된 장비 슬롯입니다.");		break;
				case ResOpenEquipSlot.ResultCode.Fail_Hero_Not_Open_Slot:	resultMsg = Util.NSL("장비 슬롯을 봉인 해제할 수 있는 영웅이 아닙니다.");	break;
				case ResOpenEquipSlot.ResultCode.Fail_Hero_Not_Found:		resultMsg = Util.NSL("영웅을 찾을 수 없습니다.");				break;
				case ResOpenEquipSlot.ResultCode.Fail_Hero_Material_Not_Found:resultMsg = Util.NSL("재료 영웅을 찾을 수 없습니다.");		break;
				case ResOpenEquipSlot.ResultCode.Fail_Gold_Lack:			resultMsg = Util.NSL("골드가 부족합니다.");						break;
				case ResOpenEquipSlot.ResultCode.Fail_Already_Open:			resultMsg = Util.NSL("이미 봉인 해제된 장비 슬롯입니다.");		break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("장비 슬롯 봉인 해제 실패"), resultMsg, false);
			}
			break;
		}
		#endregion
		
		#region 영웅 각성
		case eFRW_PROTOCOL.RES_HERO_WAKE_UP:	// 135
		{
			//================================
			// RES_HERO_WAKE_UP
			//================================
			ResHeroWakeUp res = P3ProtoBufSerializer.Deserialize<ResHeroWakeUp>(stream);
			Debug.Log("RES_HERO_WAKE_UP result =[" + res.result + "]");
			
			// Unlike the other cases, a mismatched hero or material serial stops processing
			// without applying anything.
			if (res.result == ResHeroWakeUp.ResultCode.Success)
			{
				// 서버에서 받은 영웅인지 확인
				if (_character.iSN != res.hero_sn)
				{
					Debug.Log("@@@ NRecv ResHeroWakeUp. hero_sn error!");
					break;
				}
				
				if (_materialCharacter.iSN != res.material_hero_sn)
				{
					Debug.Log("@@@ NRecv ResHeroWakeUp. _materialCharacter.iSN != res.material_hero_sn");
					break;
				}
				
				// Gold spent is computed before the overwrite: local 5000 and server 3500 gives
				// 1500.
				int tmpUseGold = (int)P3GameMgr.Instance.iGold - res.current_gold;
				P3GameMgr.Instance.iGold = res.current_gold;
				P3GlobalDatas.UpdateGold();
				
				P3GameMgr.Instance.RemoveCharacter(res.material_hero_sn);
				
				// Analytics receives the awaken level from before it is replaced by
				// res.wake_up_level.
				P3FlurryAnalytics.Instance.HeroAwake((int)P3GameMgr.Instance.account.userLevel, (int)_character.tiCharacter.grade, (int)_character.iAwakenLevel, _character.tiCharacter.NSL_name(), tmpUseGold);
				
				_character.iAwakenLevel = (int)res.wake_up_level;
				_character.UpdateStat();
				
				// Cleared only after the serial checks passed and the material was removed.
				_materialCharacter = null;
				scriptHeroAwakenMgr.HeroAwakenComplete();
			}
			else
			{
				string resultMsg = string.Empty;
				switch (res.result)
				{
				case ResHeroWakeUp.ResultCode.Fail_Exception:		resultMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");	break;
				case ResHeroWakeUp.ResultCode.Fail_Invalide_Data:	resultMsg = Util.NSL("테이블 데이터 오류입니다.");			break;
				case ResHeroWakeUp.ResultCode.Fail_Hero_Level:		resultMsg = Util.NSL("30레벨이상의 영웅이 아닙니다.");		break;
				case ResHeroWakeUp.ResultCode.Fail_Gold_Lack:		resultMsg = Util.NSL("골드가 부족합니다.");					break;
				case ResHeroWakeUp.ResultCode.Fail_Hero_Not_Found:	resultMsg = Util.NSL("각성시킬 영웅의 정보가 틀립니다.");	break;
				case ResHeroWakeUp.ResultCode.Fail_Hero_Material_Not_Found:resultMsg = Util.NSL("재료로 사용할 영웅의 정보가 틀립니다.");	break;
				case ResHeroWakeUp.ResultCode.Fail_Hero_Max_Level_Max:	resultMsg = Util.NSL("더 이상 각성시킬 수 없는 영웅입니다.");	break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("영웅 각성 실패"), resultMsg, false);
			}
			break;
		}
		#endregion
		
		#region 에테르 변환
		case eFRW_PROTOCOL.RES_ETHER_CONVERTION:	// 184
		{
			//================================
			// RES_ETHER_CONVERTION
			//================================
			ResEtherConvertion res = P3ProtoBufSerializer.Deserialize<ResEtherConvertion>(stream);
			Debug.Log("RES_ETHER_CONVERTION result =[" + res.result + "]");
			
			if (res.result == ResEtherConvertion.ResultCode.Success)
			{
				// The mismatch is only logged; completion still clears the current hero.
				if (res.hero_sn != _character.iSN)
				{
					Debug.Log("@@@ RES_ETHER_CONVERTION. res.hero_sn != _character.iSN");
				}
				
				NProc_ResEtherConvertionComplete(res);
			}
			else
			{
				string resultMsg = string.Empty;
				switch (res.result)
				{
				case ResEtherConvertion.ResultCode.Fail_Exception:		resultMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");		break;
				case ResEtherConvertion.ResultCode.Fail_Invalide_Data:	resultMsg = Util.NSL("데이터에 문제가 있습니다.");				break;
				case ResEtherConvertion.ResultCode.Fail_Hero_Not_Found:	resultMsg = Util.NSL("영웅을 찾을 수 없습니다.");				break;
				case ResEtherConvertion.ResultCode.Fail_Item_Lack:		resultMsg = Util.NSL("에테르 조각이 부족합니다.");			break;
				case ResEtherConvertion.ResultCode.Fail_Gold_Lack:		resultMsg = Util.NSL("골드가 부족합니다.");					break;
				case ResEtherConvertion.ResultCode.Fail_Hero_Cannot_Convert:	resultMsg = Util.NSL("에테르 변환할 수 없는 영웅입니다.");	break;
				case ResEtherConvertion.ResultCode.Fail_HERO_TYPE:		resultMsg = Util.NSL("에테르 변환할 수 없는 영웅입니다.");		break;
				case ResEtherConvertion.ResultCode.Fail_Grade:			resultMsg = Util.NSL("에테르 변환할 수 없는 영웅입니다.");			break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("에테르 변환 실패"), resultMsg, false);
			}
			break;
		}
		#endregion
		
		#region 에테르 속성 변환
		case eFRW_PROTOCOL.RES_CHANGE_ETHER_ELEMENT:	// 185
		{
			//================================
			// RES_CHANGE_ETHER_ELEMENT
			//================================
			ResChangeEtherElement res = P3ProtoBufSerializer.Deserialize<ResChangeEtherElement>(stream);
			Debug.Log("RES_CHANGE_ETHER_ELEMENT result =[" + res.result + "]");
			
			if (res.result == ResChangeEtherElement.ResultCode.Success)
			{
				// This response carries the hero serial in req_hero_sn; a mismatch is only logged.
				if (res.req_hero_sn != _character.iSN)
				{
					Debug.Log("@@@ RES_CHANGE_ETHER_ELEMENT. res.req_hero_sn != _character.iSN");
				}
				
				NProc_ResChangeEtherElementComplete(res);
			}
			else
			{
				string resultMsg = string.Empty;
				switch (res.result)
				{
				case ResChangeEtherElement.ResultCode.Fail_Exception:		resultMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");		break;
				case ResChangeEtherElement.ResultCode.Fail_Invalide_Data:	resultMsg = Util.NSL("데이터에 문제가 있습니다.");				break;
				case ResChangeEtherElement.ResultCode.Fail_Hero_Not_Found:	resultMsg = Util.NSL("영웅을 찾을 수 없습니다.");				break;
				case ResChangeEtherElement.ResultCode.Fail_Item_Lack:		resultMsg = Util.NSL("에테르 속성 변환권이 부족합니다.");		break;
				case ResChangeEtherElement.ResultCode.Fail_Gold_Lack:		resultMsg = Util.NSL("골드가 부족합니다.");						break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("속성 변환 실패"), resultMsg, false);
			}
			break;
		}
		#endregion
		
		#region Wrong Protocol
		default:
		{
			// Unknown opcodes are only logged.
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
			break;
		}
		#endregion Wrong Protocol
		}
	}
	#endregion
} // public class PanelMainHeroMgr
