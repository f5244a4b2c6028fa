/*
 * Lists the player's heroes so one can be picked, either as a party member or as material for
 * enchanting, element level-up, skill transfer or evolution of a target hero. Init reads the
 * selection type and target hero from P3GlobalDatas, then sets the titles, the row button type and
 * the name of the handler each row calls. One frame later InitComplete builds the filtered, sorted
 * list and plays the enter animation. The scroll view creates rows on demand through
 * CallbackAddHeroContent, which indexes _listHeros. Party changes and element level-ups either
 * send a server request, with element results arriving in RecvEvent, or apply the change locally
 * and finish at once.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Assets.Handlers;
using dralelor;


public class PanelHeroSelectMgr : MonoBehaviour
{
	public GameObject goTitle;
	public UILabel labelTitle;
	public UILabel labelTitle2;
	public GameObject goButtonBack;
	public GameObject goButtonClose;
	public UIScrollViewInfinite scriptScrollView;
	public UIMainHeroListObjMgr scriptCurrentHeroListObjMgr;
	public UILabel labelEnchantAddRate;
	public GameObject goLabelNoHeroMessage;
	public UISortButtonListMgr2 scriptSortButtonListMgr;
	public UIEnterExitMgr scriptEnterExitMgr;

	private P3NetworkMgr _networkMgr = null;
	private SystemMsgMgr _SMMgr = null;
	private P3Character _selectedCharacter;
	private P3Character _materialCharacter = null; // 합성 영웅 (among _listHeros)
	private P3Character _backupSelectedCharacter = null; // 진화 대상 영웅
	private eHeroSelectType _currHeroSelectType = eHeroSelectType._None;
	private UIMainHeroListObjMgr.eButtonType _currHeroObjButtonType = UIMainHeroListObjMgr.eButtonType.Change;
	private UIMainHeroListObjMgr.eMode _currHeroObjMode = UIMainHeroListObjMgr.eMode.HeroInfo;
	/// <summary>
	/// Name of the method each list row calls when its button is clicked. Init sets it for each
	/// selection type, and rows receive it in CallbackAddHeroContent.
	/// </summary>
	private string _currHeroObjTargetFunc = null;
	/// <summary>
	/// Rebuilt on every UpdateListContents. The scroll view is given its Count, and
	/// CallbackAddHeroContent indexes it, so it must not change between those two steps.
	/// </summary>
	private List<P3Character> _listHeros = new List<P3Character>(); // 합성재료가 될 수 있는 영웅 (_selectedCharacter 제외됨)
	/// <summary>
	/// True from Init until InitComplete finishes. While true, UpdateListContents does not start
	/// its own enter animation, because InitComplete plays one.
	/// </summary>
	private bool _bIniting = false;
	/// <summary>
	/// 0 means no conflict. It is also reset to 0 when the same-job hero sits in the very slot
	/// being edited, since that hero is replaced anyway.
	/// </summary>
	private int _iPartySlotIndex_SameJobHero = 0; // 같은 직업의 영웅이 파티에 존재할 때 그 슬롯번호



	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init(null);
	}

	void OnEnable()
	{
		// RecvEvent receives HeroSelect packets only while the panel is enabled. OnDisable
		// unregisters it so responses stop reaching an inactive panel.
		if(_networkMgr != null)
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroSelect, new P3NetworkServerResponseHandler.PacketFunc(RecvEvent));
	}

	void OnDisable()
	{
		if(_networkMgr != null)
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroSelect, null);

		// Leaving the panel clears the rows and the selection type, so the next Init starts fresh.
		ClearAllListContents();
		_currHeroSelectType = eHeroSelectType._None;
		if(P3GlobalDatas.scriptUIPartyMgr != null) P3GlobalDatas.scriptUIPartyMgr.HideHeroIcon();
	}

	// Use this for initialization
	void Start()
	{
	}

	void OnClicked_Back()
	{
	}

	void OnClicked_Close()
	{
	}

	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();
		P3GlobalDatas.PanelCloseAfterAction();
	}

	void OnClicked_SortButton()
	{
		// Re-filters and re-sorts through UpdateListContents with bEnter false, so the list
		// refreshes without replaying the enter animation.
		UpdateListContents(false);
	}

	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	void OnClicked_CloseMessageAndUpdateList()
	{
		_SMMgr.CloseMessage();

		ClearAllListContents();
		UpdateListContents(false);
	}

	void OnClicked_ChangePartyMember(P3Character character)
	{
		Debug.Log("OnClicked_ChangePartyMember : " + character.tiCharacter.NSL_name());

		if(P3GameMgr.Instance.partyListMgr.currentPartyMgr == null) return;

		// Finds the slot holding a hero of the same job as the clicked one. Example: when editing
		// slot 3 and the same job is already in slot 3, the next line resets it to 0, because that
		// hero is simply replaced.
		_iPartySlotIndex_SameJobHero = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberSlotNumberByJobIndex(character.iJobIndex);
		if(_iPartySlotIndex_SameJobHero == P3GlobalDatas.currSelectedPartyMemberSlotIndex) _iPartySlotIndex_SameJobHero = 0;

		// In parties 0 and 1, a same-job hero in slot 1 cannot be pushed out, so the change is
		// refused with a message instead.
		if(P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex == 0 && _iPartySlotIndex_SameJobHero == 1)
		{
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("PVP파티의 첫번째 슬롯 멤버가 같은 직업을 가진 영웅이 있습니다. 파티에 추가할 수 없습니다."), this.gameObject, "OnClicked_CloseMessage");
		}
		else if(P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex == 1 && _iPartySlotIndex_SameJobHero == 1)
		{
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("1번 파티의 첫번째 슬롯 멤버가 같은 직업을 가진 영웅이 있습니다. 파티에 추가할 수 없습니다."), this.gameObject, "OnClicked_CloseMessage");
		}
		else
		{
			// The clicked hero is stored globally because ProcChangePartyMember may run later as a
			// message-box callback and reads it from there.
			P3GlobalDatas.currSelectedCharacter = character;

			// A same-job hero in another slot means a swap, which the player must confirm first.
			// ProcChangePartyMember runs only if they accept.
			if(_iPartySlotIndex_SameJobHero > 0)
			{
				P3Character chara = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(_iPartySlotIndex_SameJobHero);
				_SMMgr.ShowMessage(Util.NSL("알림"), string.Format(Util.NSL("파티에 같은 직업의 영웅을 여러명 참가시킬 수 없습니다.\n\n선택하신 {0}을 파티에 추가하고 {1}을 내보내겠습니까?"), P3String.GetCharacterFullName(character), P3String.GetCharacterFullName(chara)), this.gameObject, "ProcChangePartyMember", "OnClicked_CloseMessage");
			}
			else
				ProcChangePartyMember();
		}
	}

	void ProcChangePartyMember()
	{
		_SMMgr.CloseMessage();

		// The character comes from P3GlobalDatas rather than a parameter, because the confirm
		// button calls this by name with no arguments.
		P3Character _aCharacter = P3GlobalDatas.currSelectedCharacter;

		if(P3GlobalDatas.bUseServer)
		{
			P3PartyMgr _partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;

			// Sends the whole party at once. The edited slot gets the new hero's SN, the same-job
			// slot gets 0, and other slots keep their SNs. Example: editing slot 2 with the same
			// job in slot 4 sends old1, new, old3, 0. Formation flags are sent as 1 for true and 2
			// for false. ChangePartyMemberComplete is not called on this path.
			_networkMgr.controller.ReqSetParty(
				_partyMgr.iPartyIndex,
				P3GlobalDatas.currSelectedPartyMemberSlotIndex == 1 ? _aCharacter.iSN : (_iPartySlotIndex_SameJobHero == 1 ? 0 : _partyMgr.aMemberSNs[1]),
				P3GlobalDatas.currSelectedPartyMemberSlotIndex == 2 ? _aCharacter.iSN : (_iPartySlotIndex_SameJobHero == 2 ? 0 : _partyMgr.aMemberSNs[2]),
				P3GlobalDatas.currSelectedPartyMemberSlotIndex == 3 ? _aCharacter.iSN : (_iPartySlotIndex_SameJobHero == 3 ? 0 : _partyMgr.aMemberSNs[3]),
				P3GlobalDatas.currSelectedPartyMemberSlotIndex == 4 ? _aCharacter.iSN : (_iPartySlotIndex_SameJobHero == 4 ? 0 : _partyMgr.aMemberSNs[4]),
				_partyMgr.Formation[1] ? 1 : 2, _partyMgr.Formation[2] ? 1 : 2, _partyMgr.Formation[3] ? 1 : 2, _partyMgr.Formation[4] ? 1 : 2
			);
		}
		else
		{
			// The local path removes the conflicting hero before placing the new one, so the party
			// never holds two heroes of one job.
			if(_iPartySlotIndex_SameJobHero > 0)
			{
				P3GameMgr.Instance.partyListMgr.currentPartyMgr.RemoveMemberBySlotIndex(_iPartySlotIndex_SameJobHero);
				_iPartySlotIndex_SameJobHero = 0;
			}

			P3GameMgr.Instance.partyListMgr.currentPartyMgr.UpdateMember(P3GlobalDatas.currSelectedPartyMemberSlotIndex, _aCharacter);

			ChangePartyMemberComplete();

			// 튜토리얼 멘트 체크
			PanelTutorialMgr.CheckPartyMemberElementWarnning();
		}
	}

	/// <summary>
	/// Refreshes party data and closes the panel. When the previous mode was HeroDetail, that entry
	/// is popped from the mode stack first.
	/// </summary>
	void ChangePartyMemberComplete()
	{
		// 파티가 바꼈으니까 갱신해주기
		P3GlobalDatas.UpdateParty();

		if(P3GlobalDatas.scriptMainSceneMgr != null)
		{
			// PartyList를 거쳐서 오지 않았을 수도 있으니 체크하고 없다면 넣어준다.
			if(P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroDetail)
			{
				P3GlobalDatas.scriptMainSceneMgr.RemoveFirstMainModeFromStack();
			}

			P3GlobalDatas.PanelCloseAfterAction();
		}
	}

	void OnClicked_SelectedCharacter(P3Character character)
	{
		Debug.Log("OnClicked_SelectedCharacter : " + character.tiCharacter.NSL_name());
	}

	void OnClicked_ListEmptyConfirm()
	{
		// If no message was open to close, nothing else happens.
		if(_SMMgr.CloseMessage() == false) return;

		P3GlobalDatas.PanelCloseAfterAction();
	}

	void ClearAllListContents()
	{
		ClearHeroContents();
	}

	void ClearHeroContents()
	{
		// 스크롤뷰에서 제거
		scriptScrollView.RemoveAll();
	}
	
	/// <summary>
	/// The scroll view calls this for each row index it builds. In party mode, heroes whose job is
	/// already in the party get a Change button whatever the default button type is. Enchant and
	/// evolution rows also show their rate against the target hero.
	/// </summary>
	void CallbackAddHeroContent(UIListItem listItem, int iIndex)
	{
		P3Character character = _listHeros[iIndex];

		GameObject _goAddObj = listItem.goTarget;

		if(_currHeroSelectType == eHeroSelectType.PartyMember && P3GameMgr.Instance.partyListMgr.currentPartyMgr != null &&
		  P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberSlotNumberByJobIndex(character.iJobIndex) > 0)
			_goAddObj.GetComponent<UIMainHeroListObjMgr>().Init(character, _currHeroObjMode, UIMainHeroListObjMgr.eButtonType.Change, this.gameObject, _currHeroObjTargetFunc);
		else
			_goAddObj.GetComponent<UIMainHeroListObjMgr>().Init(character, _currHeroObjMode, _currHeroObjButtonType, this.gameObject, _currHeroObjTargetFunc);

		if(_currHeroSelectType == eHeroSelectType.Enchant || _currHeroSelectType == eHeroSelectType.Evoluation)
			_goAddObj.GetComponent<UIMainHeroListObjMgr>().UpdateEnchantRate(_selectedCharacter);
	}

	// 목록 갱신
	void UpdateListContents(bool bEnter)
	{
		// In party mode the target hero is whoever occupies the slot being edited. It is null for
		// an empty slot or for slot index 0, in which case the hero icon is hidden.
		if(_currHeroSelectType == eHeroSelectType.PartyMember)
		{
			int _iPartyMemberSlotIndex = P3GlobalDatas.currSelectedPartyMemberSlotIndex;
			_selectedCharacter = null;

			if(_iPartyMemberSlotIndex > 0)
			{
				if(P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
					_selectedCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(_iPartyMemberSlotIndex);

				if(P3GlobalDatas.scriptUIPartyMgr != null) P3GlobalDatas.scriptUIPartyMgr.ShowHeroIcon(_selectedCharacter, _iPartyMemberSlotIndex);
			}
			else
			{
				if(P3GlobalDatas.scriptUIPartyMgr != null) P3GlobalDatas.scriptUIPartyMgr.HideHeroIcon();
			}
		}
		else
		{
			if(P3GlobalDatas.scriptUIPartyMgr != null) P3GlobalDatas.scriptUIPartyMgr.HideHeroIcon();
		}


		string _errorNSL = string.Empty;

		if(_selectedCharacter != null)
		{
			// The target hero appears in a separate fixed row above the list, and that row is
			// hidden when there is no target.
			if(scriptCurrentHeroListObjMgr.gameObject.activeSelf == false) scriptCurrentHeroListObjMgr.gameObject.SetActive(true);

			scriptCurrentHeroListObjMgr.Init(_selectedCharacter, _currHeroObjMode, UIMainHeroListObjMgr.eButtonType.Selected, this.gameObject, "OnClicked_SelectedCharacter");

			// iEnchantAddRate is divided by 10000 and printed with two decimals before a percent
			// sign. Example: 2500 gives "0.25%". The cost comes from GetEnchantCost.
			if(_currHeroSelectType == eHeroSelectType.Enchant || _currHeroSelectType == eHeroSelectType.Evoluation)
				labelEnchantAddRate.text = string.Format(Util.NSL("추가성공확률\n{0:F2}%\n\n비용\n{1}G"), ((float)_selectedCharacter.iEnchantAddRate / 10000), _selectedCharacter.GetEnchantCost());
			else
				labelEnchantAddRate.text = string.Empty;
		}
		else
		{
			if(scriptCurrentHeroListObjMgr.gameObject.activeSelf == true) scriptCurrentHeroListObjMgr.gameObject.SetActive(false);

			labelEnchantAddRate.text = string.Empty;
		}


		// Filtering starts from every owned character in P3GameMgr.dicCharacters and excludes the
		// target itself.
		_listHeros.Clear();

		// 원본 리스트 조정
		foreach(P3Character character in P3GameMgr.Instance.dicCharacters.Values)
		{
			if(_selectedCharacter != null && _selectedCharacter.iSN == character.iSN)
				continue;	// 대상자는 뺀다

			// 타입에 따라 추가여부 판별
			switch(_currHeroSelectType)
			{
				case eHeroSelectType.PartyMember:
					if(character.tiCharacter.hero_type != (int)P3Character.eHERO_TYPE.Hero)	continue;	// 구조신호출 영웅 제외
					if(P3GameMgr.Instance.partyListMgr.currentPartyMgr.IsContainCharacter(character.iSN))	continue; // 이미 파티에 존재하는 영웅 제외
					break;
				// The Enchant, Evolution, ElementLevelUp and SkillTransfer branches read
				// _selectedCharacter, so these modes need a non-null target hero set before the
				// list is built.
				case eHeroSelectType.Enchant:
				case eHeroSelectType.Evoluation:
					if(character.tiCharacter.hero_type == (int)P3Character.eHERO_TYPE.Paladin) continue;	// 성결의 아라곤 제외
					if(P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN))	continue; // 파티 멤버는 합성재료에서 제외
					// A hero of a different job is kept only if it is a Transformer type. Same-job
					// heroes pass as long as they are not Paladin type and not in any party.
					if(_selectedCharacter.iJobIndex != character.iJobIndex && character.tiCharacter.hero_type != (int)P3Character.eHERO_TYPE.Transformer)  continue; // 다른 직업은 Transformer 영웅만 포함
					break;
				case eHeroSelectType.ElementLevelUp:
					if(character.tiCharacter.hero_type == (int)P3Character.eHERO_TYPE.Paladin) continue;	// 성결의 아라곤 제외
					if(P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN))	continue; // 파티 멤버는 합성재료에서 제외
					if(_selectedCharacter.tiCharacter.element_type != character.tiCharacter.element_type) continue; // 같은 속성만 포함
					break;
				case eHeroSelectType.SkillTransfer:
					if(P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN))	continue; // 파티 멤버는 합성재료에서 제외
					// A skill-transfer material needs a second skill, one whose index differs from
					// the target's second skill.
					if(character.iSkillIndex2 == 0 || _selectedCharacter.iSkillIndex2 == character.iSkillIndex2) continue;	// 전승재료는 2스킬이 있고 대상과 달라야 함
					break;
			}

			_listHeros.Add(character);
		}

		// 정렬된 리스트 표시
		_listHeros.Sort(P3Character.Compare);

		// The list is sorted before the scroll view is given the count, because rows read
		// _listHeros by index. The view and its scroll bar are then moved back to the top.
		scriptScrollView.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroListObj, CallbackAddHeroContent);
		scriptScrollView.ResetPosition();
		if(scriptScrollView.verticalScrollBar != null) scriptScrollView.verticalScrollBar.value = 0;

		// Replays the enter animation only when the caller asks for it and Init is not already
		// animating.
		if(_bIniting == false && bEnter)
		{
			scriptEnterExitMgr.ClearMoveObjects();
			PanelAddMoveObjects();
			scriptEnterExitMgr.OnEnter(false, true);
		}

		// 더이상 표시할 항목이 없을 때 경고 메시지
		if(PanelTutorialMgr.isRunning == false && _listHeros.Count <= 0)
		{
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("필요한 영웅이 없습니다."), this.gameObject, "OnClicked_ListEmptyConfirm");
		}
	}
	
	/// <summary>
	/// The caller must set P3GlobalDatas.currHeroSelectType and currSelectedCharacter before
	/// calling this. Each branch below fixes the titles, row mode, button type and click handler
	/// name for one selection type.
	/// </summary>
	public void Init()
	{
		_bIniting = true;

		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

		// 정렬방식 버튼
		scriptSortButtonListMgr.Init(eSortObjType.Hero, this.gameObject, "OnClicked_SortButton");


		// 세팅
		_currHeroSelectType = P3GlobalDatas.currHeroSelectType;
		_selectedCharacter = P3GlobalDatas.currSelectedCharacter;

		scriptSortButtonListMgr.Init(eSortObjType.Hero, this.gameObject, "OnClicked_SortButton");

		if(_currHeroSelectType == eHeroSelectType.PartyMember)
		{
			labelTitle.text = Util.NSL("영웅 선택");
			_currHeroObjMode = UIMainHeroListObjMgr.eMode.HeroInfo;

			// With no current member in the slot the row button means Select, and with one it
			// means Change.
			if(_selectedCharacter == null)
			{
				labelTitle2.text = Util.NSL("파티 멤버 선택");
				_currHeroObjButtonType = UIMainHeroListObjMgr.eButtonType.Select;
			}
			else
			{
				labelTitle2.text = Util.NSL("교체 영웅 선택");
				_currHeroObjButtonType = UIMainHeroListObjMgr.eButtonType.Change;
			}

			_currHeroObjTargetFunc = "OnClicked_ChangePartyMember";
		}
		else if(_currHeroSelectType == eHeroSelectType.Enchant)
		{
			labelTitle.text = Util.NSL("영웅 강화");
			labelTitle2.text = Util.NSL("재료 영웅 선택");
			_currHeroObjMode = UIMainHeroListObjMgr.eMode.HeroInfo;
			_currHeroObjButtonType = UIMainHeroListObjMgr.eButtonType.Select;
			_currHeroObjTargetFunc = "OnClicked_SelectEnchantSource";
		}
		else if(_currHeroSelectType == eHeroSelectType.ElementLevelUp)
		{
			labelTitle.text = Util.NSL("속성 강화");
			labelTitle2.text = Util.NSL("재료 영웅 선택");
			_currHeroObjMode = UIMainHeroListObjMgr.eMode.HeroInfo;
			_currHeroObjButtonType = UIMainHeroListObjMgr.eButtonType.Select;
			_currHeroObjTargetFunc = "OnClicked_SelectElementLvUpSource";	
		}
		else if(_currHeroSelectType == eHeroSelectType.SkillTransfer)
		{
			labelTitle.text = Util.NSL("스킬 전승");
			labelTitle2.text = Util.NSL("재료 영웅 선택");
			// Skill transfer rows show hero skills instead of hero info, so the second skill can
			// be compared.
			_currHeroObjMode = UIMainHeroListObjMgr.eMode.HeroSkill; // 두번째 스킬
			_currHeroObjButtonType = UIMainHeroListObjMgr.eButtonType.Select;
			_currHeroObjTargetFunc = "OnClicked_SelectSkillTransferSource";
		}
		else if(_currHeroSelectType == eHeroSelectType.Evoluation)
		{
			labelTitle.text = Util.NSL("영웅 진화");
			labelTitle2.text = Util.NSL("재료 영웅 선택");
			_currHeroObjMode = UIMainHeroListObjMgr.eMode.HeroInfo;
			_currHeroObjButtonType = UIMainHeroListObjMgr.eButtonType.Select;
			_currHeroObjTargetFunc = "OnClicked_SelectEvolutionSource";
		}


		// Old rows are cleared now, and the list is rebuilt one frame later in InitComplete.
		ClearAllListContents();


		// 증발과 함께 입장
		scriptEnterExitMgr.OnEnterReady(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroSelect) ? false : true);
		PanelBorderMgr.Instance.BlockInput(true);
		StartCoroutine(InitComplete((P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroSelect) ? false : true)); 
	}

	/// <summary>
	/// Runs one frame after Init. It builds the list and toggles the no-hero label by whether a
	/// target hero exists. It then gathers the new rows for the enter animation and finally clears
	/// _bIniting.
	/// </summary>
	IEnumerator InitComplete(bool bFromRight)
	{
		yield return new WaitForEndOfFrame();

		UpdateListContents(false);

		if(_selectedCharacter == null)
		{
			if(goLabelNoHeroMessage.activeSelf == false) goLabelNoHeroMessage.SetActive(true);
		}
		else
		{
			if(goLabelNoHeroMessage.activeSelf == true) goLabelNoHeroMessage.SetActive(false);
		}


		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		

		scriptEnterExitMgr.OnEnter(true, bFromRight, this.gameObject, "FirstEnterAniComplete");


		_bIniting = false;
	}

	void FirstEnterAniComplete()
	{
	}

	/// <summary>
	/// Rows are collected again before exiting, because the scroll view may have created or
	/// recycled rows since the enter animation.
	/// </summary>
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();


		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	/// <summary>
	/// Only rows that currently exist in the scroll view are animated, not one per hero in
	/// _listHeros.
	/// </summary>
	void PanelAddMoveObjects()
	{
		List<UIListItem> _list = scriptScrollView.GetObjList();

		foreach(UIListItem objListItem in _list)
		{
			scriptEnterExitMgr.AddMoveObjects(objListItem.goTarget);
		}
	}

	/// <summary>
	/// Deletes the current target from the game data and the room, and refreshes all parties. It
	/// keeps the old target in _backupSelectedCharacter and makes the new hero the target both here
	/// and in P3GlobalDatas.
	/// </summary>
	void RemoveSelectedCharacterAndSetNewSelectedCharacter(P3Character newSelectedCharacter)
	{
		// 현재 강화중인 캐릭터를 없앰
		P3GameMgr.Instance.RemoveCharacter(_selectedCharacter.iSN);

		if(P3GlobalDatas.scriptPanelRoomMgr != null)
		{
			P3GlobalDatas.scriptPanelRoomMgr.RemoveRoomCharacter(_selectedCharacter);
			P3GlobalDatas.scriptPanelRoomMgr.ChangePartyStage();
		}


		P3GlobalDatas.UpdateAllParty();

		_backupSelectedCharacter = _selectedCharacter;
		_selectedCharacter = newSelectedCharacter;
		P3GlobalDatas.currSelectedCharacter = _selectedCharacter;
	}

	/// <summary>
	/// Deletes the consumed material hero and refreshes all parties. It keeps P3GlobalDatas
	/// pointing at the target and clears _materialCharacter, so this must run after anything that
	/// still reads the material.
	/// </summary>
	void RemoveMaterialCharacterAndReInit()
	{
		// 소모대상 캐릭터를 없앰
		P3GameMgr.Instance.RemoveCharacter(_materialCharacter.iSN);

		if(P3GlobalDatas.scriptPanelRoomMgr != null)
			P3GlobalDatas.scriptPanelRoomMgr.RemoveRoomCharacter(_materialCharacter);


		P3GlobalDatas.UpdateAllParty();

		P3GlobalDatas.currSelectedCharacter = _selectedCharacter;
		_materialCharacter = null;
	}

	void ShowMaterialHeroIsPartyMember(string nextFunc)
	{
		// The warning is shown only if CloseMessage succeeds. Its confirm button calls nextFunc by
		// name, and its cancel button just closes it.
		if(_SMMgr.CloseMessage() == false) return;
		_SMMgr.ShowMessage(Util.NSL("파티 멤버 경고!"), string.Format(Util.NSL("재료로 선택된 {0}({1}x{2})은 파티멤버입니다. 계속 진행하시겠습니까?"), P3String.GetCharacterFullName(_materialCharacter), P3String.GetElementNameString((eElement)Util.Decrypt(_materialCharacter.tiCharacter.element_type)), _materialCharacter.iElementLevel), this.gameObject, nextFunc, "OnClicked_CloseMessage");
	}



	// 선택된 영웅을 원소결정으로 사용했을 때 처리
	void OnClicked_SelectElementLvUpSource(P3Character character)
	{
		Debug.Log("OnClicked_SelectElementLvUpSource : " + character.tiCharacter.NSL_name());

		// Element level 5 is the cap checked here, so a maxed target is refused before any
		// material is looked at.
		if(_selectedCharacter.iElementLevel >= 5)
		{
			_SMMgr.ShowMessage(Util.NSL("영웅 속성 강화 오류!"), Util.NSL("영웅의 속성이 이미 최대 레벨입니다."), this.gameObject, "OnClicked_CloseMessage");
			return;
		}

		if(character == null) return;

		// A material with a different element is ignored without any message. The list filter
		// already excludes such heroes.
		if(_selectedCharacter.tiCharacter.element_type != character.tiCharacter.element_type)
		{
			return;
		}

		_materialCharacter = character;

		if(_materialCharacter.IsPartyMember())
		{
			ShowMaterialHeroIsPartyMember("SelectElementLvUpSourceContinue");
		}
		else
		{
			SelectElementLvUpSourceContinue();
		}
	}

	void SelectElementLvUpSourceContinue()
	{
		OnClicked_CloseMessage();

		// The confirmation shows both heroes' element and level, plus the target's current element
		// exp over a fixed 100.
		_SMMgr.ShowMessage(Util.NSL("영웅 속성 강화"), string.Format(Util.NSL("{0}({1}x{2})를 사용해서 {3}({4}x{5} {6}/{7}xp)의 속성을 강화하시겠습니까?"), P3String.GetCharacterFullName(_materialCharacter), P3String.GetElementNameString((eElement)Util.Decrypt(_materialCharacter.tiCharacter.element_type)), _materialCharacter.iElementLevel, P3String.GetCharacterFullName(_selectedCharacter), P3String.GetElementNameString((eElement)Util.Decrypt(_selectedCharacter.tiCharacter.element_type)), _selectedCharacter.iElementLevel, _selectedCharacter.iElementExp, 100), this.gameObject, "OnClicked_HeroElementLvUpOk", "OnClicked_CloseMessage");
	}
	
	void OnClicked_HeroElementLvUpOk()
	{
		if(_SMMgr.CloseMessage() == false) return;

		// With a server, the result arrives later in RecvEvent case 17. Offline, the material's
		// element level is passed as the exp gain, and the out flag reports whether the level
		// rose.
		if(P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqHeroElementEnchant(_selectedCharacter.iSN, _materialCharacter.iSN);
			Debug.Log(string.Format("NSend ReqHeroElementEnchant. {0} -> {1}", _materialCharacter.iSN, _selectedCharacter.iSN));
		}
		else
		{
			bool bElementLvUp = false;
			_selectedCharacter.ElementExpUp(_materialCharacter.iElementLevel, out bElementLvUp);
			HeroElementExpUpOkComplete(bElementLvUp);
		}
	}

	/// <summary>
	/// Updates the target row and shows a level-up or exp-up message. The material is removed only
	/// after the message text is built, because that text reads _materialCharacter.
	/// </summary>
	void HeroElementExpUpOkComplete(bool bElementLvUp)
	{
		if(scriptCurrentHeroListObjMgr != null)
		{
			scriptCurrentHeroListObjMgr.UpdateElementInfo();
		}

		if(bElementLvUp)
		{
			_SMMgr.ShowMessage(Util.NSL("영웅 속성 레벨 업!"), string.Format(Util.NSL("{0}({1}x{2})을 사용한 속성 강화가 성공해서 {3}({4}x{5})이 되었습니다."), P3String.GetCharacterFullName(_materialCharacter), P3String.GetElementNameString((eElement)Util.Decrypt(_materialCharacter.tiCharacter.element_type)), _materialCharacter.iElementLevel, P3String.GetCharacterFullName(_selectedCharacter), P3String.GetElementNameString((eElement)Util.Decrypt(_selectedCharacter.tiCharacter.element_type)), _selectedCharacter.iElementLevel), this.gameObject, "OnClicked_ClosePanel");
		}
		else
		{
			_SMMgr.ShowMessage(Util.NSL("영웅 속성 경험치 업!"), string.Format(Util.NSL("{0}({1}x{2})을 사용한 속성 강화가 성공해서 {3}({4}x{5} {6}/{7}xp)가 되었습니다."), P3String.GetCharacterFullName(_materialCharacter), P3String.GetElementNameString((eElement)Util.Decrypt(_materialCharacter.tiCharacter.element_type)), _materialCharacter.iElementLevel, P3String.GetCharacterFullName(_selectedCharacter), P3String.GetElementNameString((eElement)Util.Decrypt(_selectedCharacter.tiCharacter.element_type)), _selectedCharacter.iElementLevel, _selectedCharacter.iElementExp, 100), this.gameObject, "OnClicked_ClosePanel");
		}

		RemoveMaterialCharacterAndReInit();
	}


	public void RecvEvent(OperationResponse response)
	{
		// Parameter 1 holds the serialized body and parameter 2 the protocol id. Only id 17, the
		// element enchant result, is handled.
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)1]);

		switch((int)response.Parameters[(byte)2])
		{
		case 17:	// 속성 강화
			{
				ResHeroElementEnchant _Res = P3ProtoBufSerializer.Deserialize<ResHeroElementEnchant>(stream);
				Debug.Log("RES_HERO_ELEMENT_ENCHANT result =[" + _Res.result + "]");

				if(_Res.result == ResHeroElementEnchant.ResultCode.SUCCESS)
				{
					Debug.Log(string.Format("NRecv ResHeroElementEnchant. {0}<-{1} {2}:{3}", _Res.hero_sn, _Res.material_hero_sn, _Res.hero_element_level, _Res.element_point));

					// A response whose hero or material SN does not match the current pair is only
					// logged, and no local state changes.
					if(_selectedCharacter.iSN != _Res.hero_sn)
					{
						Debug.Log("@@@ NRecv ResHeroElementEnchant. hero_sn error!");
						break;
					}
					if(_materialCharacter.iSN != _Res.material_hero_sn)
					{
						Debug.Log("@@@ NRecv ResHeroElementEnchant. material_hero_sn error!");
						break;
					}

					bool bElementLvUp = false;
					// A level-up is detected by comparing the old local level with the level in
					// the response, before the local level is overwritten.
					if(_selectedCharacter.iElementLevel < _Res.hero_element_level) bElementLvUp = true;

					_selectedCharacter.iElementLevel = _Res.hero_element_level;
					_selectedCharacter.iElementExp = _Res.element_point;
					HeroElementExpUpOkComplete(bElementLvUp);
				}
				else
				{
					string _errorString = string.Empty;
					
					// Only ERR_DB and ERR_NOT_ENOUGH_MONEY have texts. Any other failure code
					// shows the error title with an empty message.
					switch(_Res.result)
					{
					case ResHeroElementEnchant.ResultCode.ERR_DB:
						_errorString = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResHeroElementEnchant.ResultCode.ERR_NOT_ENOUGH_MONEY:
						_errorString = Util.NSL("원소 결정이 부족합니다.");
						break;
					}

					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("속성 강화 실패"), _errorString);
				}

				break;
			}
		default:
			{ 
				Debug.Log("Error : Unknown Protocol[" + response.Parameters[(byte)2] + "]");
				break;
			}
		}
	}
}
