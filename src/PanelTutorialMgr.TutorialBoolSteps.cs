/*
 * Drives the one-off tutorial guides. It covers free hero summon, the shop, user skill, hero
 * growth, hero enchant, item enchant, evolution, awakening and the full-storage notices. Each
 * guide is a chain of private methods linked by method-name strings: select-box callbacks, message
 * and button-box delegates, SetTutorialContinueInfo, and Unity Invoke delays. Renaming any step
 * means updating every string that names it. Each Proc method judges one party slot per call and
 * keeps the best candidate so far in selection fields. The matching TutorialBool entry reads those
 * fields, sets the guide's flag and sends it to the server, highlights the hero and offers OK or
 * Cancel. Chains end by closing the tutorial, and most hero chains' Complete methods also clear
 * their selection fields.
 */
using System;
using UnityEngine;

public partial class PanelTutorialMgr : MonoBehaviour
{
	#region [For "무료 소환"]
	/// <summary>
	/// Forwards the element click to the summon panel by building the handler name from the index,
	/// so 3 becomes OnClicked_Element3. It then redraws all six element boxes so another element
	/// can still be picked.
	/// </summary>
	private void TutorialBool_HeroSummonFree__Click_FreeElement(int iElementIndex)
	{
		// 속성 클릭 처리
		P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_Element" + iElementIndex,
															SendMessageOptions.DontRequireReceiver);

		// Each box's callback name ends with its own box number. These strings are method names of
		// this class and must follow any rename.
		ShowSelectBox( 1, -220,   -58, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement1", false);
		ShowSelectBox( 2,  -82,   -58, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement2", false);
		ShowSelectBox( 3,  -82,  -202, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement3", false);
		ShowSelectBox( 4, -220,  -202, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement4", false);
		ShowSelectBox( 5,   58,   -58, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement5", false);
		ShowSelectBox( 6,   58,  -202, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement6", false);

		// The summon button box is added only once the summon panel reports a selected element.
		if (P3GlobalDatas.scriptPanelHeroSummonMgr.IsElementSelected())
		{
			ShowSelectBox( 7,    0,  -378, 206, 138, gameObject, "TutorialBool_HeroSummonFree__Click_SummonButton2", false);
		}
	}

	private void TutorialBool_HeroSummonFree__Click_SummonButton2()
	{
		// The continue step is registered before the summon click is forwarded, so it is already
		// in place whenever the summon panel finishes.
		SetTutorialContinueInfo(gameObject, "TutorialBool_HeroSummonFree__Continue_SummonComplete2");

		// 소환완료버튼 처리
		P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_SummonGo",
															SendMessageOptions.DontRequireReceiver);
	}

	private void TutorialBool_HeroSummonFree__Continue_SummonComplete2()
	{
		// Shown once the summon result is up; its callback forwards the confirm click to the
		// summon panel.
		ShowSelectBox( 0, -408, 156, 96, gameObject, "TutorialBool_HeroSummonFree__Click_SummonConfirm2", false);
	}

	private void TutorialBool_HeroSummonFree__Click_SummonConfirm2()
	{
		// 확인 버튼 처리
		P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_HeroConfirm",
															SendMessageOptions.DontRequireReceiver);

		// Invoke calls the named method after the given seconds. Closing half a second later
		// leaves the confirm click to be handled before the tutorial goes away.
		Invoke("TutorialBool_HeroSummonFree__Complete", 0.5f);
	}

	private void TutorialBool_HeroSummonFree__Complete()
	{
		CloseTutorial();
	}
	#endregion

	#region [For "프라이머리 파티 상점"]
	/// <summary>
	/// The flag is set and sent to the server before anything is shown, so the guide counts as done
	/// even if the player never taps through.
	/// </summary>
	private void TutorialBool_PPShop()
	{
		SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.PPShop, true);


		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
										Util.NSL("대전하기에서 획득한 명예로 구입할 수 있는 상품들이에요. 진화 재료인 에테르를 구입할 수 있으니 틈틈이 대전하는 것 잊지 마세요.",
												 "일본: PVP에서 획득한 훈장은 상점에서 아이템을 구입하는 데 사용할 수 있어요. 진화의 재료인 에테르도 구입할 수 있으므로, PVP는 꼭 도전 해 봅시다. "));

		// This box's callback is the Complete step, which closes the text box before ending the
		// tutorial.
		ShowSelectBox( 0, 0, 1100, 1300, gameObject, "TutorialBool_PPShop__Complete", false);
	}

	private void TutorialBool_PPShop__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		CloseTutorial();
	}
	#endregion

	#region [For "유저강화"]
	/// <summary>
	/// Sets the flag first, then asks whether to open user skills. The message shows the remaining
	/// point count from the user skill manager, e.g. 2 left points puts 2 in the text.
	/// </summary>
	private void TutorialBool_UserSkill()
	{
		SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.UserSkill, true);

		// 유저 강화 포인트가 1이상 있다면 메시지창 표시
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", ""),
										  String.Format(Util.NSL("모든 영웅의 전투력을 높일 수 있는 유저 강화 {0} 포인트가 있습니다.\n\n유저 강화 메뉴로 이동하시겠습니까?", ""), P3GameMgr.Instance.userSkillMgr.iLeftUserSkillPoint),
										  gameObject, "TutorialBool_UserSkill_Ok", "TutorialBool_CloseMessageAndClose");

		// The message's OK and this select box both lead to the same Ok step, while the message's
		// cancel goes through the shared close step.
		ShowSelectBox(-248, 518, 100, 100, gameObject, "TutorialBool_UserSkill_Ok", false);
	}

	/// <summary>
	/// Closes the message before asking the main scene to open the user skill menu, then ends the
	/// tutorial.
	/// </summary>
	private void TutorialBool_UserSkill_Ok()
	{
		SystemMsgMgr.Instance.CloseMessage();
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_UserSkill", SendMessageOptions.DontRequireReceiver);
		CloseTutorial();
	}
	#endregion

	#region [For "영웅 성장 수련"]
	/// <summary>
	/// Offers hero growth for the character stored in the HeroCompose fields. With no stored
	/// character it closes at once, before the flag is set.
	/// </summary>
	private void TutorialBool_HeroExpCompose()
	{
		if (_selectCharacterForHeroCompose == null)
		{
			CloseTutorial();
			return;
		}

		SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HeroExpCompose, true);

		// Shown with no target object or callback; it is moved onto the chosen hero a few lines
		// below.
		ShowSelectBox( 0, 0, 146, 240, null, null, false);


		// The stored party and member indices pick the room hero object. It is kept in a field so
		// OK can click it and Complete can reset its animation.
		_selectUIMainRoomHeroMgrForHeroCompose = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iSelectPartyIndexForHeroCompose].aScriptUIMainRoomHeroMgrs[_iSelectPartyMemberIndexForHeroCompose];
		_selectUIMainRoomHeroMgrForHeroCompose.PlayHeroAni("idle_04");
		// The box follows the hero's world position, lifted by 0.2 on y.
		SetSelectBoxPosition(_selectUIMainRoomHeroMgrForHeroCompose.transform.position.x, _selectUIMainRoomHeroMgrForHeroCompose.transform.position.y + 0.2f);
		// The ether setting only changes the message text; both branches wire the same OK and
		// Cancel steps.
		if (_bUseEtherForHeroCompose)
		{
			scriptUITutorialButtonBoxMgr.Init(Util.NSL("영웅 성장", ""),
											  String.Format(Util.NSL("{0}\n보유하고 있는 같은 속성의 영혼들로 성장시킬 수 있어요.\n\n성장 화면으로 이동하시겠어요?", ""), Util.JOSA(P3String.GetCharacterFullName(_selectCharacterForHeroCompose), "을")),
											  new EventDelegate(this, "TutorialBool_HeroExpCompose__OK"),
											  new EventDelegate(this, "TutorialBool_HeroExpCompose__Cancel"),
											  null);
		}
		else
		{
			scriptUITutorialButtonBoxMgr.Init(Util.NSL("영웅 성장", ""),
											  String.Format(Util.NSL("{0}\n보유하고 있는 다른 영웅들로 성장시킬 수 있어요.\n\n성장 화면으로 이동하시겠어요?", ""), Util.JOSA(P3String.GetCharacterFullName(_selectCharacterForHeroCompose), "을")),
											  new EventDelegate(this, "TutorialBool_HeroExpCompose__OK"),
											  new EventDelegate(this, "TutorialBool_HeroExpCompose__Cancel"),
											  null);
		}
	}

	/// <summary>
	/// The tab for the hero panel is set before the hero is clicked, so the value is already in
	/// place when the click opens the panel.
	/// </summary>
	private void TutorialBool_HeroExpCompose__OK()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();

		P3GlobalDatas.nextHeroTabType = PanelMainHeroMgr.eTabType.HeroExpCompose;
		_selectUIMainRoomHeroMgrForHeroCompose.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	
		// The half-second delay separates opening the hero panel from showing the first tip over
		// it.
		Invoke("TutorialBool_HeroExpCompose__Show_Msg1", 0.5f);
	}

	/// <summary>
	/// Cancel still waits half a second before Complete, matching the spacing of the OK path.
	/// </summary>
	private void TutorialBool_HeroExpCompose__Cancel()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();
		Invoke("TutorialBool_HeroExpCompose__Complete", 0.5f);
	}

	private void TutorialBool_HeroExpCompose__Show_Msg1()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
										Util.NSL("같은 속성의 재료는 2배의 경험치를 제공해요. 특히 영혼은 영웅보다 훨씬 많은 경험치를 가진 재료에요.",
												 "일본: HERO을 성장시킬 때, 같은 속성의 재료를 사용하면, 평소 2배의 경험치를 획득 할 수 있어요. 특히 소울은 HERO보다 훨씬 많은 경험치를 제공해 줘요. "));

		// Tapping this box moves on to the second tip, whose own box moves on to Complete.
		ShowSelectBox( 0, 0, 1100, 1300, gameObject, "TutorialBool_HeroExpCompose__Show_Msg2", true);
	}

	private void TutorialBool_HeroExpCompose__Show_Msg2()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
										Util.NSL("같은 속성의 재료는 2X로 표시되니 참고하여 재료들을 선택한 후 성장하기 버튼을 눌러 영웅의 레벨을 올려보세요.",
												 "일본: 같은 속성의 재료는 'X2'로 표시됩니다. 이것을 참고하여 재료를 선택하세요. 자, 그럼 '성장'을 눌러, 영웅의 레벨을 높혀 봅시다."));

		ShowSelectBox( 0, 0, 1100, 1300, gameObject, "TutorialBool_HeroExpCompose__Complete", true);
	}

	/// <summary>
	/// Puts the highlighted hero back from idle_04 to idle_01 and clears every HeroCompose field,
	/// so no earlier selection carries into the next run.
	/// </summary>
	private void TutorialBool_HeroExpCompose__Complete()
	{
		if (_selectUIMainRoomHeroMgrForHeroCompose != null)
		{
			_selectUIMainRoomHeroMgrForHeroCompose.PlayHeroAni("idle_01");
		}

		_selectCharacterForHeroCompose = null;
		_iSelectPartyIndexForHeroCompose = 0;
		_iSelectPartyMemberIndexForHeroCompose = 0;
		_selectUIMainRoomHeroMgrForHeroCompose = null;

		TutorialBool_CloseMessageAndClose();
	}
	#endregion

	#region [For "영웅 강화"]
	/// <summary>
	/// Same shape as the growth guide: no stored character closes at once; otherwise flag,
	/// highlight, and an OK or Cancel prompt.
	/// </summary>
	private void TutorialBool_HeroEnchant()
	{
		if (_selectCharacterForHeroEnchant == null)
		{
			CloseTutorial();
			return;
		}

		SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HeroEnchant, true);

		ShowSelectBox(0, 0, 146, 240, null, null, false);

		_selectUIMainRoomHeroMgrForHeroEnchant = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iSelectPartyIndexForHeroEnchant].aScriptUIMainRoomHeroMgrs[_iSelectPartyMemberIndexForHeroEnchant];
		_selectUIMainRoomHeroMgrForHeroEnchant.PlayHeroAni("idle_04");
		SetSelectBoxPosition(_selectUIMainRoomHeroMgrForHeroEnchant.transform.position.x, _selectUIMainRoomHeroMgrForHeroEnchant.transform.position.y + 0.2f);
		scriptUITutorialButtonBoxMgr.Init(Util.NSL("영웅 강화", ""),
										  String.Format(Util.NSL("{0}\n강화시킬 재료를 가지고 계시네요.\n\n강화 화면으로 이동하시겠어요?\n(이동 후 취소가능)", ""), Util.JOSA(P3String.GetCharacterFullName(_selectCharacterForHeroEnchant), "을")),
										  new EventDelegate(this, "TutorialBool_HeroEnchant__OK"),
										  new EventDelegate(this, "TutorialBool_HeroEnchant__Cancel"),
										  null);
	}

	private void TutorialBool_HeroEnchant__OK()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();

		P3GlobalDatas.nextHeroTabType = PanelMainHeroMgr.eTabType.HeroEnchant;
		_selectUIMainRoomHeroMgrForHeroEnchant.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	
		Invoke("TutorialBool_HeroEnchant__Select_HeroEnchantStone", 0.5f);
	}

	private void TutorialBool_HeroEnchant__Cancel()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();
		Invoke("TutorialBool_HeroEnchant__Complete", 0.5f);
	}

	/// <summary>
	/// Passes the stored enchant entry of the chosen character to the hero panel's enchant manager,
	/// then completes a tenth of a second later.
	/// </summary>
	private void TutorialBool_HeroEnchant__Select_HeroEnchantStone()
	{
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEnchantMgr.OnClicked_HeroEnchantStone(_tiSelectCharacterEnchantForHeroEnchant);
	
		Invoke("TutorialBool_HeroEnchant__Complete", 0.1f);
	}

	/// <summary>
	/// Also clears the stored enchant entry, so all five HeroEnchant fields return to null or zero.
	/// </summary>
	private void TutorialBool_HeroEnchant__Complete()
	{
		if (_selectUIMainRoomHeroMgrForHeroEnchant != null)
		{
			_selectUIMainRoomHeroMgrForHeroEnchant.PlayHeroAni("idle_01");
		}

		_selectCharacterForHeroEnchant = null;
		_iSelectPartyIndexForHeroEnchant = 0;
		_iSelectPartyMemberIndexForHeroEnchant = 0;
		_tiSelectCharacterEnchantForHeroEnchant = null;
		_selectUIMainRoomHeroMgrForHeroEnchant = null;

		TutorialBool_CloseMessageAndClose();
	}
	#endregion

	#region [For "아이템 강화"]
	/// <summary>
	/// Keeps the best item-enchant candidate across calls, one party slot per call. A slot is
	/// skipped if it is empty, locked, has no item in that equip slot, or holds an item that cannot
	/// be enchanted.
	/// </summary>
	private void ProcForNewItemEnchant(int iPartyIndex,
									   int iPartyMemberIndex,
									   P3Character partyCharacter,
									   eEquipSlotType equipSlotType)
	{
		if (partyCharacter == null)
		{
			// 몰이 해당 위치에 없음.
			return;
		}

		if (partyCharacter.aEquipSlotLock[(int)equipSlotType])
		{
			// 장비 슬롯이 잠김
			return;
		}

		if (partyCharacter.aEquipSlots[(int)equipSlotType] == null)
		{
			// 해당 슬롯에 장비가 없음.
			return;
		}

		// 해당 장비가 강화 가능한 장비인지 확인
		P3Item item = partyCharacter.aEquipSlots[(int)equipSlotType];
		if (!item.CanProcItemEnchant())
		{
			return;
		}

		// 이전에 선정해놓은 캐릭터가 있다면 현재 캐릭터와 등급을 비교.
		if (_selectItemForItemEnchant != null)
		{
			// Against an earlier pick the tests run in order: lower item grade rejects; otherwise
			// lower hero grade rejects; otherwise lower level rejects. Full ties replace the pick,
			// so the last equal candidate wins. Example: earlier pick item grade 3 and hero grade
			// 4, new item grade 5 and hero grade 2, is still rejected by the hero grade test.
			if ((int)item.tiItem.grade < (int)_selectItemForItemEnchant.tiItem.grade)
			{
				// 현재 캐릭터의 아이템 등급이 선정해놓은 캐릭터보다 낮다면 패스.
				return;
			}
			else if ((int)partyCharacter.tiCharacter.grade < (int)_selectCharacterForItemEnchant.tiCharacter.grade)
			{
				// 현재 캐릭터의 등급이 선정해놓은 캐릭터보다 낮다면 패스.
				return;
			}
			else if ((int)partyCharacter.iLevel < (int)_selectCharacterForItemEnchant.iLevel)
			{
				// 현재 캐릭터의 레벨이 선정해놓은 캐릭터보다 낮다면 패스.
				return;
			}
		}

		// 현재 캐릭터로 선정
		_selectCharacterForItemEnchant = partyCharacter;
		_iSelectPartyIndexForItemEnchant = iPartyIndex;
		_iSelectPartyMemberIndexForItemEnchant = iPartyMemberIndex;
		_selectItemForItemEnchant = item;
		_selectEquipSlotTypeForItemEnchant = equipSlotType;
	}

	private void TutorialBool_ItemEnchant()
	{
		if (_selectCharacterForItemEnchant == null)
		{
			CloseTutorial();
			return;
		}

		SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.ItemEnchant, true);

		ShowSelectBox(0, 0, 146, 240, null, null, false);

		_selectUIMainRoomHeroMgrForItemEnchant = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iSelectPartyIndexForItemEnchant].aScriptUIMainRoomHeroMgrs[_iSelectPartyMemberIndexForItemEnchant];
		_selectUIMainRoomHeroMgrForItemEnchant.PlayHeroAni("idle_04");
		SetSelectBoxPosition(_selectUIMainRoomHeroMgrForItemEnchant.transform.position.x, _selectUIMainRoomHeroMgrForItemEnchant.transform.position.y + 0.2f);

		// Builds a preview item with the same index, one enchant level higher and count 1, so an
		// item at level 3 previews at level 4. It hands current and preview to ShowItemChange at
		// the hero's x.
		P3Item changeSource = new P3Item();
		changeSource.Set(_selectItemForItemEnchant.iIndex, _selectItemForItemEnchant.iEnchantLevel + 1, 1);
		ShowItemChange(_selectUIMainRoomHeroMgrForItemEnchant.transform.position.x,
					   _selectItemForItemEnchant,
					   changeSource);

		scriptUITutorialButtonBoxMgr.Init(Util.NSL("장비 강화", ""),
										  string.Format(Util.NSL("{0}\n강화할 강화재료를 가지고 계시네요.\n\n장비를 강화해보시겠어요?\n(이동 후 취소가능)", ""), Util.JOSA(P3String.GetItemNameFull(_selectItemForItemEnchant), "을")),
										  new EventDelegate(this, "TutorialBool_ItemEnchant__OK"),
										  new EventDelegate(this, "TutorialBool_ItemEnchant__Cancel"),
										  null);
	}

	private void TutorialBool_ItemEnchant__OK()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();
		// The item change preview is hidden here and in Cancel; only this guide shows it.
		HideItemChange();

		// Opens the hero on its detail tab, where the equip slots are reached in the next step.
		P3GlobalDatas.nextHeroTabType = PanelMainHeroMgr.eTabType.HeroDetail;
		_selectUIMainRoomHeroMgrForItemEnchant.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	
		Invoke("TutorialBool_ItemEnchant__Select_EquipItem", 0.5f);
	}

	private void TutorialBool_ItemEnchant__Cancel()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();
		HideItemChange();
		Invoke("TutorialBool_ItemEnchant__Complete", 0.5f);
	}

	private void TutorialBool_ItemEnchant__Select_EquipItem()
	{
		// Clicks the item icon under the equip slot picked by the scan; the slot enum value is
		// used as the array index.
		P3GlobalDatas.scriptPanelMainHeroMgr.aEquipItems[(int)_selectEquipSlotTypeForItemEnchant].GetComponentInChildren<UIItemIconMgr>().gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

		Invoke("TutorialBool_ItemEnchant__Select_TabItemEnchant", 0.5f);
	}

	private void TutorialBool_ItemEnchant__Select_TabItemEnchant()
	{
		// Switches the item panel to its enchant tab, the last automatic step before closing.
		P3GlobalDatas.scriptPanelItemEquipMgr.OnClicked_TabButton_ItemEnchant();

		Invoke("TutorialBool_ItemEnchant__Complete", 0.5f);
	}

	/// <summary>
	/// Restores idle_01 and clears the ItemEnchant selection, setting the slot back to _None.
	/// </summary>
	private void TutorialBool_ItemEnchant__Complete()
	{
		if (_selectUIMainRoomHeroMgrForItemEnchant != null)
		{
			_selectUIMainRoomHeroMgrForItemEnchant.PlayHeroAni("idle_01");
		}

		_selectCharacterForItemEnchant = null;
		_iSelectPartyIndexForItemEnchant = 0;
		_iSelectPartyMemberIndexForItemEnchant = 0;
		_selectItemForItemEnchant = null;
		_selectEquipSlotTypeForItemEnchant = eEquipSlotType._None;

		TutorialBool_CloseMessageAndClose();
	}
	#endregion

	#region [For "영웅 진화"]
	/// <summary>
	/// Keeps the highest-grade party hero that can evolve now, has gold at least equal to the cost,
	/// and has enough spare same-grade heroes as materials. It also records whether ether materials
	/// should be used.
	/// </summary>
	private void ProcForNewHeroEvolution(int iPartyIndex,
										 int iPartyMemberIndex,
										 P3Character partyCharacter)
	{
		if (partyCharacter == null)
		{
			// 몰이 해당 위치에 없음.
			return;
		}

		// 마지막 슬롯(디폴트 리더영웅)은 체크하지 않음. (리더영웅 교체 / 강화 bool 사용시 체크가 필요할수도 있으나 보류함)
		if (iPartyIndex == 1 && iPartyMemberIndex == 1)
		{
			return;
		}

		if (!partyCharacter.CanEvolution())
		{
			// 진화 불가능함
			return;
		}

		if (partyCharacter.GetEvolutionCost() > P3GameMgr.Instance.iGold)
		{
			// 골드 부족함.
			return;
		}

		int iMaterialCountNormal = 0;
		int iMaterialCountEther = 0;
		bool bUseEther = false;

		// Counts spare heroes as possible materials; the hero itself, hero_type 2 and every party
		// member are skipped.
		foreach (P3Character character in P3GameMgr.Instance.dicCharacters.Values)
		{
			if (partyCharacter.iSN == character.iSN)
			{
				// 진화시킬 영웅 자신은 검색에서 제외
				continue;
			}
			else if (character.tiCharacter.hero_type == 2)
			{
				// Leader 영웅계열은 검색에서 제외 (진화재료로 취급하지 않는다.)
				continue;
			}
			else
			{
				// 리더 영웅은 재료에 제외 (리더가 다른 캐릭으로 교체 될 수 있으므로)
				if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN))
				{
					continue;
				}

				// Only same-grade heroes count. hero_type 3 counts as ether only when its element
				// matches; hero_type 1 counts as normal. Any other case, including hero_type 3 of
				// another element, counts nowhere.
				if ((int)partyCharacter.tiCharacter.grade != (int)character.tiCharacter.grade)
				{
					// 영웅의 등급과 재료의 등급이 다르면 continue
					continue;
				}
				else if (character.tiCharacter.hero_type == 3 &&
						 (int)partyCharacter.tiCharacter.element_type == (int)character.tiCharacter.element_type)
				{
					// 속성영웅 계열

					// 영웅의 속성과 재료의 속성이 동일하면 에테르 재료
					// 영웅과 재료의 등급값이 서로 같을때만 재료로 인정
					iMaterialCountEther++;
				}
				else if (character.tiCharacter.hero_type == 1)
				{
					// 일반영웅 계열

					// 여기에 딸려나오는 경우는 영웅과 재료의 속성이 다름.
					// 영웅과 재료의 등급값이 서로 같을때만 재료로 인정
					iMaterialCountNormal++;
				}
			}
		}

		// The grade value is also the number of materials needed, and ether wins when both
		// suffice. A grade 3 hero with 3 ether and 5 normal uses ether; with 2 ether and 3 normal
		// it uses normal; with 2 and 2 it is skipped.
		if (iMaterialCountEther >= (int)partyCharacter.tiCharacter.grade)
		{
			bUseEther = true;
		}
		else if (iMaterialCountNormal >= (int)partyCharacter.tiCharacter.grade)
		{
			bUseEther = false;
		}
		else
		{
			return;
		}

		if (_selectCharacterForHeroEvolution != null)
		{
			// A new hero replaces the pick only with a strictly higher grade, so among equal
			// grades the first one scanned stays.
			if ((int)_selectCharacterForHeroEvolution.tiCharacter.grade >= (int)partyCharacter.tiCharacter.grade)
			{
				// 진화시킬 영웅의 등급이 클수도 있고, 같을수도 있다.
				return;
			}
		}

		_selectCharacterForHeroEvolution = partyCharacter;
		_iSelectPartyIndexForHeroEvolution = iPartyIndex;
		_iSelectPartyMemberIndexForHeroEvolution = iPartyMemberIndex;
		_bSelectEtherHeroEvolution = bUseEther;
	}

	/// <summary>
	/// Evolution guide; the ether choice made during the scan decides which path OK takes.
	/// </summary>
	private void TutorialBool_HeroEvolution()
	{
		if (_selectCharacterForHeroEvolution == null)
		{
			CloseTutorial();
			return;
		}

		SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HeroEvolution, true);

		ShowSelectBox(0, 0, 146, 240, null, null, false);

		_selectUIMainRoomHeroMgrForHeroEvolution = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iSelectPartyIndexForHeroEvolution].aScriptUIMainRoomHeroMgrs[_iSelectPartyMemberIndexForHeroEvolution];
		_selectUIMainRoomHeroMgrForHeroEvolution.PlayHeroAni("idle_04");
		SetSelectBoxPosition(_selectUIMainRoomHeroMgrForHeroEvolution.transform.position.x, _selectUIMainRoomHeroMgrForHeroEvolution.transform.position.y + 0.2f);
		scriptUITutorialButtonBoxMgr.Init(Util.NSL("영웅 진화", ""),
										  string.Format(Util.NSL("{0}\n진화시킬 재료를 가지고 계시네요.\n\n영웅을 진화시켜보시겠어요?\n(이동 후 취소가능)", ""), Util.JOSA(P3String.GetCharacterFullName(_selectCharacterForHeroEvolution), "을")),
										  new EventDelegate(this, "TutorialBool_HeroEvolution__OK"),
										  new EventDelegate(this, "TutorialBool_HeroEvolution__Cancel"),
										  null);
	}

	private void TutorialBool_HeroEvolution__OK()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();

		P3GlobalDatas.nextHeroTabType = PanelMainHeroMgr.eTabType.HeroEvolution;
		_selectUIMainRoomHeroMgrForHeroEvolution.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

		// With ether the panel is first switched to ether mode; otherwise it goes straight to
		// Complete after the same delay.
		if (_bSelectEtherHeroEvolution)
		{
			Invoke("TutorialBool_HeroEvolution__Select_Ether", 0.5f);
		}
		else
		{
			Invoke("TutorialBool_HeroEvolution__Complete", 0.5f);
		}
	}

	private void TutorialBool_HeroEvolution__Cancel()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();
		Invoke("TutorialBool_HeroEvolution__Complete", 0.5f);
	}

	private void TutorialBool_HeroEvolution__Select_Ether()
	{
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEvolutionMgr.OnClicked_EtherMode();
	
		Invoke("TutorialBool_HeroEvolution__Complete", 0.5f);
	}

	/// <summary>
	/// Clears the evolution selection and ether choice, then closes every tutorial UI through the
	/// shared close step.
	/// </summary>
	private void TutorialBool_HeroEvolution__Complete()
	{
		if (_selectUIMainRoomHeroMgrForHeroEvolution != null)
		{
			_selectUIMainRoomHeroMgrForHeroEvolution.PlayHeroAni("idle_01");
		}

		_selectCharacterForHeroEvolution = null;
		_iSelectPartyIndexForHeroEvolution = 0;
		_iSelectPartyMemberIndexForHeroEvolution = 0;
		_bSelectEtherHeroEvolution = false;

		TutorialBool_CloseMessageAndClose();
	}
	#endregion

	#region [For "영웅 각성"]
	/// <summary>
	/// Keeps the highest-grade party hero that can still awaken. It must be below its awaken cap,
	/// at its max level, able to pay the awaken cost, and have at least one spare hero sharing its
	/// job index.
	/// </summary>
	private void ProcForNewHeroAwaken(int iPartyIndex,
										 int iPartyMemberIndex,
										 P3Character partyCharacter)
	{
		if (partyCharacter == null)
		{
			// 몰이 해당 위치에 없음.
			return;
		}

		// 마지막 슬롯(디폴트 리더영웅)은 체크하지 않음. (리더영웅 교체 / 강화 bool 사용시 체크가 필요할수도 있으나 보류함)
		if (iPartyIndex == 1 && iPartyMemberIndex == 1)
		{
			return;
		}

		if (partyCharacter.iAwakenLevel >= partyCharacter.iMaxAwakenLevel)
		{
			// 각성 불가능함
			return;
		}

		// Any level below iMaxLevel skips the hero, so awakening needs it at full level.
		if (partyCharacter.iLevel < partyCharacter.iMaxLevel)
		{
			// 각성 불가능함
			return;
		}

		if (partyCharacter.tiCharacterAwaken.awaken_cost > P3GameMgr.Instance.iGold)
		{
			// 골드 부족함.
			return;
		}

		int iMaterialCount = 0;
		// Same exclusions as evolution, but materials match on job index only, with no grade or
		// element check.
		foreach (P3Character character in P3GameMgr.Instance.dicCharacters.Values)
		{
			if (partyCharacter.iSN == character.iSN)
			{
				// 각성시킬 영웅 자신은 검색에서 제외
				continue;
			}
			else if (character.tiCharacter.hero_type == 2)
			{
				// Leader 영웅계열은 검색에서 제외 (각성재료로 취급하지 않는다.)
				continue;
			}
			else
			{
				// 리더 영웅은 재료에 제외 (리더가 다른 캐릭으로 교체 될 수 있으므로)
				if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN))
				{
					continue;
				}
				if (partyCharacter.iJobIndex != character.iJobIndex)
				{
					// 직업 영웅이 같지 않을때 continue
					continue;
				}
				else
				{
					iMaterialCount++;
				}
			}
		}

		// One matching spare hero is enough; unlike evolution, the count is not compared with the
		// grade.
		if (iMaterialCount == 0)
		{
			return;
		}

		if (_selectCharacterForHeroAwaken != null)
		{
			// As with evolution, only a strictly higher grade replaces an earlier pick.
			if ((int)_selectCharacterForHeroAwaken.tiCharacter.grade >= (int)partyCharacter.tiCharacter.grade)
			{
				// 각성시킬 영웅의 등급이 클수도 있고, 같을수도 있다.
				return;
			}
		}

		_selectCharacterForHeroAwaken = partyCharacter;
		_iSelectPartyIndexForHeroAwaken = iPartyIndex;
		_iSelectPartyMemberIndexForHeroAwaken = iPartyMemberIndex;
	}

	private void TutorialBool_HeroAwaken()
	{
		if (_selectCharacterForHeroAwaken == null)
		{
			CloseTutorial();
			return;
		}

		SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HeroAwaken, true);

		ShowSelectBox(0, 0, 146, 240, null, null, false);

		_selectUIMainRoomHeroMgrForHeroAwaken = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iSelectPartyIndexForHeroAwaken].aScriptUIMainRoomHeroMgrs[_iSelectPartyMemberIndexForHeroAwaken];
		_selectUIMainRoomHeroMgrForHeroAwaken.PlayHeroAni("idle_04");
		SetSelectBoxPosition(_selectUIMainRoomHeroMgrForHeroAwaken.transform.position.x, _selectUIMainRoomHeroMgrForHeroAwaken.transform.position.y + 0.2f);
		scriptUITutorialButtonBoxMgr.Init(Util.NSL("영웅 각성", ""),
										  string.Format(Util.NSL("{0}\n각성시킬 재료를 가지고 계시네요.\n\n영웅을 각성시켜보시겠어요?\n(이동 후 취소가능)", ""), Util.JOSA(P3String.GetCharacterFullName(_selectCharacterForHeroAwaken), "을")),
										  new EventDelegate(this, "TutorialBool_HeroAwaken__OK"),
										  new EventDelegate(this, "TutorialBool_HeroAwaken__Cancel"),
										  null);
	}

	private void TutorialBool_HeroAwaken__OK()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();

		P3GlobalDatas.nextHeroTabType = PanelMainHeroMgr.eTabType.HeroAwaken;
		_selectUIMainRoomHeroMgrForHeroAwaken.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

		// Awakening has no extra panel step, so OK goes straight to Complete after the delay.
		Invoke("TutorialBool_HeroAwaken__Complete", 0.5f);
	}

	private void TutorialBool_HeroAwaken__Cancel()
	{
		scriptUITutorialButtonBoxMgr.Close();
		HideSelectBox();
		Invoke("TutorialBool_HeroAwaken__Complete", 0.5f);
	}

	private void TutorialBool_HeroAwaken__Complete()
	{
		if (_selectUIMainRoomHeroMgrForHeroAwaken != null)
		{
			_selectUIMainRoomHeroMgrForHeroAwaken.PlayHeroAni("idle_01");
		}

		_selectCharacterForHeroAwaken = null;
		_iSelectPartyIndexForHeroAwaken = 0;
		_iSelectPartyMemberIndexForHeroAwaken = 0;
		_selectUIMainRoomHeroMgrForHeroAwaken = null;

		TutorialBool_CloseMessageAndClose();
	}
	#endregion
	
	/// <summary>
	/// Shared exit: closes the system message, text box and button box, then ends the tutorial. It
	/// also serves as the cancel callback of the yes or no messages.
	/// </summary>
	private void TutorialBool_CloseMessageAndClose()
	{
		SystemMsgMgr.Instance.CloseMessage();
		scriptUITutorialTextBoxMgr.Close();
		scriptUITutorialButtonBoxMgr.Close();
		CloseTutorial();
	}

	/// <summary>
	/// Gate for the storage notices. When tutorials are turned off it returns false and changes
	/// nothing. Otherwise it marks the tutorial running, activates the shared instance's object if
	/// inactive, and shows the running state before the caller adds its message.
	/// </summary>
	private bool CheckAndInit_CountTutorial(string strName)
	{
		if (!P3TutorialMgr.DEFINE_USE_TUTORIAL)
		{
			return false;
		}

		isRunning = true;
		if(Instance.gameObject.activeSelf == false)
		{
			Instance.gameObject.SetActive(true);
		}
		ShowTutorialRunning();
		Debug.Log(string.Format("ShowTutorialCount : {0}", strName));
		
		return true;
	}

	

	public void ShowTutorial_HeroSlot()
	{
		// The navigation count is set to 50 and saved before the enable check, so it is stored
		// even when tutorials are off and no notice appears.
		P3TutorialMgr.iNaviCountFor_HeroSlot = 50;
		P3TutorialMgr.Save_Count();

		if (!CheckAndInit_CountTutorial("ShowTutorial_HeroSlot"))
		{
			return;
		}

		// 영웅 보관함에 빈 공간이 없다면 메시지창 표시
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", ""),
										  Util.NSL("영웅 보관함에 빈 공간이 없습니다.\n\n보관함으로 이동하시겠습니까?", ""),
										  gameObject, "ShowTutorial_HeroSlotOk", "TutorialBool_CloseMessageAndClose");
	}

	private void ShowTutorial_HeroSlotOk()
	{
		SystemMsgMgr.Instance.CloseMessage();
		// The tab is set before the menu click is sent, so the hero-and-bag menu opens on its hero
		// tab.
		P3GlobalDatas.currHeroAndBagTabType = PanelMainHeroAndBagMgr.eTabType.Hero;
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroAndBag", SendMessageOptions.DontRequireReceiver);
		CloseTutorial();
	}

	public void ShowTutorial_ItemSlot()
	{
		// As in the hero version, the count is saved before the enable check.
		P3TutorialMgr.iNaviCountFor_ItemSlot = 50;
		P3TutorialMgr.Save_Count();

		if (!CheckAndInit_CountTutorial("ShowTutorial_ItemSlot"))
		{
			return;
		}

		// 장비 보관함에 빈 공간이 없다면 메시지창 표시
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", ""),
										  Util.NSL("장비 보관함에 빈 공간이 없습니다.\n\n보관함으로 이동하시겠습니까?", ""),
										  gameObject, "ShowTutorial_ItemSlotOk", "TutorialBool_CloseMessageAndClose");
	}

	private void ShowTutorial_ItemSlotOk()
	{
		SystemMsgMgr.Instance.CloseMessage();
		// Same as the hero version, but selects the bag tab before opening the menu.
		P3GlobalDatas.currHeroAndBagTabType = PanelMainHeroAndBagMgr.eTabType.Bag;
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroAndBag", SendMessageOptions.DontRequireReceiver);
		CloseTutorial();
	}
}
