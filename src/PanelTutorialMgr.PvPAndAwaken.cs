/*
 * Runs the guided tutorial sequences for PvP, tutorial reward letters, skill learning, hero
 * awakening and the weekly tower tab, as part of PanelTutorialMgr. A step either highlights a
 * screen region with ShowSelectBox and passes the name of the next step, or forwards a click to a
 * UI panel with SendMessage and then uses Invoke with a short delay so the panel can open before
 * the next highlight. Steps share state through the class's temp fields: the chosen character, its
 * party and slot indices, and the material skill choice. A selection method fills these before
 * later steps read them. Sequences set their tutorial flag and then either close the tutorial or
 * call CheckAndShowTutorial: PVPComplete leads to Reward7, SkillLearn to Reward8, HeroAwaken to
 * Reward9, and WeekTower_Open to WeekTower1_Clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class PanelTutorialMgr : MonoBehaviour
{
	//
	// Tutorial_PVP
	//

	void Tutorial_PVP__Click_PVPButton()
	{
		// Highlights the PvP button, then starts matching straight away through the PvP panel, so
		// the highlight only marks where the button sits.
		ShowSelectBox(0, -416, 200, 112, gameObject, "Tutorial_PVP__Click_PVPButton");
		// Registers the step to continue with once the PvP start has gone through; that step sets
		// the PVP flag and closes the tutorial.
		SetTutorialContinueInfo(gameObject, "Tutorial_PVP__Continue_PVPStarted");
		// DontRequireReceiver keeps a missing handler on the PvP panel from raising an error.
		P3GlobalDatas.scriptPanelPVPMgr.SendMessage("OnClicked_PVPMatchingStart", SendMessageOptions.DontRequireReceiver);
	}

	void Tutorial_PVP__Continue_PVPStarted()
	{
		P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.PVP);
		CloseTutorial();
	}

	//
	// Tutorial_PVPComplete
	//

	void Tutorial_PVPComplete()
	{
		// When the main scene is already in PvP mode, the menu-click step is skipped and the
		// sequence jumps straight to the league reward button.
		if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.PVP)
		{
			Tutorial_PVPComplete__Show_PVPLeagueRewardButton();
		}
		else
		{
			ShowSelectBox(235, -450, 200, 100, gameObject, "Tutorial_PVPComplete__Click_PVPMenu");
		}
	}

	void Tutorial_PVPComplete__Click_PVPMenu()
	{
		// Opens the tower/PvP menu on the user's behalf; the explanation is delayed 0.5 s so it
		// appears over the opened panel.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_TowerPVP", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_PVPComplete__Show_PVPLeagueRewardMsg", 0.5f);
	}

	void Tutorial_PVPComplete__Show_PVPLeagueRewardMsg()
	{
		// Shows the explanation text for league rewards on the left side of the screen.
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("대전에서 획득한 포인트가 쌓이면 리그가 승급되어 더 큰 보상을 얻을 수 있습니다. 리그 등급별 보상은 이곳에서 확인할 수 있어요.", "일본: PVP 대전에서 획득한 포인트가 쌓이면 순위가 상승하고 더 많은 보상을 획득 할 수 있습니다. 순위별 보상은 여기에서 확인 할 수 있어요. "));
		
		// A 1100x1300 box centred at the origin covers the whole screen, so any tap advances to
		// the reward-button step.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_PVPComplete__Show_PVPLeagueRewardButton", true);
	}

	void Tutorial_PVPComplete__Show_PVPLeagueRewardButton()
	{
		// Closes the previous text box before highlighting the next button, so the text does not
		// cover the button.
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(-206, -414, 170, 90, gameObject, "Tutorial_PVPComplete__Click_PVPLeagueRewardButton");
	}

	void Tutorial_PVPComplete__Click_PVPLeagueRewardButton()
	{
		// Opens the league reward sub-panel, then waits 0.5 s before showing the next explanation.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_PVPLeagueReward", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_PVPComplete__Show_PVPLeagueRewardMsg2", 0.5f);
	}

	void Tutorial_PVPComplete__Show_PVPLeagueRewardMsg2()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("PvP보상은 매일 저녁 9시에 받을 수 있습니다.", "일본: PVP에서의 보상은 매일 0시 받을 수 있습니다. "));
		
		// Full-screen box again: any tap moves on to highlighting the back button of the reward
		// panel.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_PVPComplete__Show_PVPLeagueReward_BackButton", true);
	}

	void Tutorial_PVPComplete__Show_PVPLeagueReward_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Highlights the back button near the top right of the screen at (273, 483); the same spot
		// is reused for later back buttons.
		ShowSelectBox(273, 483, 90, 90, gameObject, "Tutorial_PVPComplete__Click_PVPLeagueReward_BackButton", true);
	}

	void Tutorial_PVPComplete__Click_PVPLeagueReward_BackButton()
	{
		// Returns from the reward panel, then waits 0.5 s before explaining the PP shop.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_PVPComplete__Show_PPMsg", 0.5f);
	}

	void Tutorial_PVPComplete__Show_PPMsg()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("대전에서 획득한 명예로 진화재료인 에테르 등 강력한 아이템을 구입할 수 있어요.", "일본: PVP에서는 훈장을 획득 할 수 있습니다. 훈장은 진화의 재료가 되는 에테르 등의 강력한 아이템으로 교환 할 수 있어요. "));
		
		// Unlike the other full-screen boxes in this sequence, this one omits the last
		// ShowSelectBox argument.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_PVPComplete__Show_PPShopButton");
	}

	void Tutorial_PVPComplete__Show_PPShopButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(206, -414, 170, 90, gameObject, "Tutorial_PVPComplete__Click_PPShopButton");
	}

	void Tutorial_PVPComplete__Click_PPShopButton()
	{
		// The shop product type must be set before the shop opens, because the shop opens on the
		// current product type held in the global data.
		P3GlobalDatas.currShopProductType = eShopProductType.PP;
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_PVPComplete__Show_PPShop_BackButton", 0.5f);
	}

	void Tutorial_PVPComplete__Show_PPShop_BackButton()
	{
		// The shop back button is highlighted without closing a text box, since none is open at
		// this point.
		ShowSelectBox(273, 483, 90, 90, gameObject, "Tutorial_PVPComplete__Click_PPShop_BackButton", true);
	}

	void Tutorial_PVPComplete__Click_PPShop_BackButton()
	{
		// The first PrevPanel click leaves the PP shop; a second one in Click_PVP_BackButton
		// leaves the PvP panel.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_PVPComplete__Show_PVP_BackButton", 0.5f);
	}

	void Tutorial_PVPComplete__Show_PVP_BackButton()
	{
		ShowSelectBox(273, 483, 90, 90, gameObject, "Tutorial_PVPComplete__Click_PVP_BackButton", true);
	}

	void Tutorial_PVPComplete__Click_PVP_BackButton()
	{
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
		// The 0.5 s delay lets the panel close before completion triggers the next tutorial.
		Invoke("Tutorial_PVPComplete__Complete", 0.5f);
	}

	void Tutorial_PVPComplete__Complete()
	{
		// Closes any text box still open before marking PVPComplete done.
		scriptUITutorialTextBoxMgr.Close();
		P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.PVPComplete);
		// Chains straight into the Reward7 tutorial.
		CheckAndShowTutorial(eTutorialType.Reward7);
	}

	//
	// Tutorial_Reward7
	//

	void Tutorial_Reward7()
	{
		// With a server, the reward is requested by id and the continuation runs later. Offline, a
		// gold letter is built locally and the continuation runs at once.
		if (P3GlobalDatas.bUseServer)
		{
			// The continuation must be registered before the request is sent, so the completion
			// message can follow the server reply.
			SetTutorialContinueInfo(gameObject, "Tutorial_Reward7__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(1099);
		}
		else
		{
			P3Letter letter = new P3Letter();
			// Post-increment: the letter takes the current serial and the counter advances. For
			// example, a counter of 10 gives the letter serial 10 and leaves the counter at 11.
			letter.iLetterSN = P3GameMgr.Instance.iNextNewSN++;
			// A sender serial of 0 marks the letter as coming from the system rather than from a
			// user.
			letter.iSendUserSN = 0;
			letter.strSendUserName = Util.NSL("도우미 올리브", string.Empty);
			letter.strMessage = Util.NSL("튜토리얼 보상", string.Empty);

			letter.letterAttachType = eLetterAttachType.Gold;
			letter.iLetterAttachType2 = 0;
			// The offline reward is 1500 gold, with no secondary attachment type.
			letter.iLetterAttachValue = 1500;

			// The letter expires three days from the local clock at the moment it is created.
			letter.dtDeleteTime = System.DateTime.Now.AddDays(3);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
			// Raises the new-letter count so the mailbox shows the extra unread letter.
			++P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount;

			// Offline, the flag is set here because no server reply will set it.
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward7);
			Tutorial_Reward7__Continue_Complete();
		}
	}

	void Tutorial_Reward7__Continue_Complete()
	{
		// Refreshes the letter display before the message tells the user to check the mailbox.
		P3GlobalDatas.UpdateLetter();
		// The message box calls Tutorial_Reward7__Complete on this object when it is dismissed.
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", string.Empty), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", string.Empty), gameObject, "Tutorial_Reward7__Complete");
	}

	void Tutorial_Reward7__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		CloseTutorial();
	}

	//
	// Tutorial_SkillLearn
	//

	private void Tutorial__SelectCharacterForSkillLearn()
	{
		// Resets every output first, so a run that finds no candidate leaves the character null
		// and the material index and slot at 0.
		_tempCharacterForSkillLearn = null;
		scriptUIHeroListObjForSkillLearn = null;
		iMaterialCharacterIndexForSkillLearn = 0;
		iMaterialCharacterSkillSlotForSkillLearn = 0;

		// Only party slots 1 to 4 are scanned; slot 0 is never a candidate.
		for (int i = 1; i <= 4; ++i)
		{
			P3Character tempCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i];
			if (tempCharacter == null) continue;

			// A member replaces the current pick when no pick exists yet, when it has a higher
			// grade, or when it has an equal grade and a higher level. Because the pick changes
			// only after full validation, a rejected member never displaces an earlier valid one.
			bool bSelectThisCharacter = false;
			if (_tempCharacterForSkillLearn == null)
			{
				bSelectThisCharacter = true;
			}
			else if (tempCharacter.tiCharacter.grade > _tempCharacterForSkillLearn.tiCharacter.grade)
			{
				bSelectThisCharacter = true;
			}
			else if (tempCharacter.tiCharacter.grade == _tempCharacterForSkillLearn.tiCharacter.grade && tempCharacter.iLevel > _tempCharacterForSkillLearn.iLevel)
			{
				bSelectThisCharacter = true;
			}

			// A member whose slot-1 skill already holds a learned skill index is dropped, even if
			// it ranks higher.
			if (bSelectThisCharacter && tempCharacter.aSkill[1].iLearnSkillIndex > 0) bSelectThisCharacter = false;// 전수받은 스킬이 있으면 제외

			int tempMaterialCharacterIndex = 0;
			int tempMaterialCharacterSkillSlot = 0;
			if (bSelectThisCharacter)
			{
				List<P3TICharacter> sortedTIList = new List<P3TICharacter>();
				// Table rows are read by index from 1 up to the table count inclusive.
				for (int c = P3TableMgr.Instance.GetCount(eTableType.Character), j = 1; j <= c; ++j)
				{
					P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, j);
					// Keeps only rows with hero_type 1 and a non-zero use field.
					if (tiCharacter.hero_type != 1) continue;
					if (tiCharacter.use == 0) continue;
					if (tiCharacter.grade > 3) continue;
					// The material grade must be at most 3 and below the target's grade. For
					// example, a grade-3 target accepts grades 1 to 2, while a grade-5 target
					// still stops at 3.
					if (tiCharacter.grade > tempCharacter.tiCharacter.grade - 1) continue;
					sortedTIList.Add(tiCharacter);
				}
				// The list is ordered by CompareByGrade, so the first learnable skill found in
				// that order becomes the material.
				sortedTIList.Sort(P3TICharacter.CompareByGrade);
				
				// Only the target's skill in slot 1 is ever the receiving skill.
				P3Skill targetSkill = tempCharacter.aSkill[1];
				// A single scratch skill is reused for every candidate; SetSkill overwrites it
				// before each IsLearnableSkill check.
				P3Skill tempSkill = new P3Skill();
				
				foreach (P3TICharacter sortedTICharacter in sortedTIList)
				{
					// Skips material grades for which the target's learn table has both a zero
					// chance and a zero chance scope.
					if (targetSkill.tiSkillLearn.aChanceByGrade[(int)sortedTICharacter.grade] == 0 && targetSkill.tiSkillLearn.aChanceScopeByGrade[(int)sortedTICharacter.grade] == 0) continue;

					{
						// Slot 1's default skill is tried before slot 2's. Each break leaves the
						// outer foreach, so the first match ends the search.
						if (sortedTICharacter.default_skill_type != 0)
						{
							tempSkill.SetSkill(null, 1, sortedTICharacter.default_skill_type, 0, 0);
							if (targetSkill.IsLearnableSkill(tempSkill))
							{
								tempMaterialCharacterIndex = sortedTICharacter.index;
								tempMaterialCharacterSkillSlot = 1;
								break;
							}
						}
						if (sortedTICharacter.default_skill_type2 != 0)
						{
							tempSkill.SetSkill(null, 2, sortedTICharacter.default_skill_type2, 0, 0);
							if (targetSkill.IsLearnableSkill(tempSkill))
							{
								tempMaterialCharacterIndex = sortedTICharacter.index;
								tempMaterialCharacterSkillSlot = 2;
								break;
							}
						}
					}
				}

				// With no learnable material, the member is not picked, whatever its grade or
				// level.
				if (tempMaterialCharacterIndex == 0)
				{
					bSelectThisCharacter = false;
				}
			}

			if (bSelectThisCharacter)
			{
				_tempCharacterForSkillLearn = tempCharacter;
				// Records the party and slot indices so later steps can find the hero's UI object
				// in the main room.
				_iTempPartyIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex;
				_iTempPartySlotIndex = i;

				iMaterialCharacterIndexForSkillLearn = tempMaterialCharacterIndex;
				iMaterialCharacterSkillSlotForSkillLearn = tempMaterialCharacterSkillSlot;
			}
		}

		if (_tempCharacterForSkillLearn == null)
		{
			Debug.Log("Tutorial__SelectCharacterForSkill : No hero for skill enchant");
		}
		else
		{
			// Logs the picked hero's name and the material character index and slot that feed it;
			// the second value is always the fixed slot 1.
			Debug.Log(string.Format("Tutorial__SelectCharacterForSkill : {0} {1} <- {2} {3}",
				_tempCharacterForSkillLearn.tiCharacter.name, 1,
				iMaterialCharacterIndexForSkillLearn, iMaterialCharacterSkillSlotForSkillLearn));
		}
	}

	void Tutorial_SkillLearn()
	{
		// The selection must run first, because every later SkillLearn step reads the fields it
		// fills.
		Tutorial__SelectCharacterForSkillLearn();

		// With no suitable hero, the whole skill-learn sequence is skipped and Reward8 is shown
		// instead.
		if (_tempCharacterForSkillLearn == null)
		{
			Debug.LogError("@@@ Tutorial_SkillLearn. no hero");
			CheckAndShowTutorial(eTutorialType.Reward8);
			return;
		}

		// Slot 4 puts the helper text on the right, and slots 1 to 3 put it on the left, so the
		// text stays away from the highlighted hero.
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, (_iTempPartySlotIndex >= 4) ? eTutorialHelperPosition.Right : eTutorialHelperPosition.Left, Util.NSL("스킬전수는 다른 영웅의 스킬을 합성하여 한 턴에 두 스킬을 동시에 사용할 수 있게 해주는 강력한 강화에요. 영웅을 선택해보세요.", "일본: 스킬 계승은 다른 HERO 스킬을 합성하여 전투 중에 2가지 스킬을 동시에 사용할 수 있도록 해주는 강화입니다. 우선 HERO을 선택합시다. "));

		ShowSelectBox(0, 0, 146, 240, gameObject, "Tutorial_SkillLearn__Click_Hero");
		_scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex];
		// Moves the box from its placeholder origin onto the chosen hero's world position, lifted
		// 0.2 units on y.
		SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f);
	}

	void Tutorial_SkillLearn__Click_Hero()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Sends the click straight to the hero's UI object, as if the user had tapped it.
		P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_SkillLearn__Show_SkillSlot", 0.5f);
	}

	void Tutorial_SkillLearn__Show_SkillSlot()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("그럼 스킬을 전수해볼게요. 재료가 되는 영웅은 제가 소환해두었어요.", "일본: 그럼, 스킬 계승을 해 볼께요. 재료가 되는 HERO는 특별히 제가 소환 해 두었어요. "));
		
		// The first box on the skill slot only advances to Show_SkillSlot2, which closes the text
		// and highlights the same spot again as the real click target.
		ShowSelectBox(-121, -376, 130, 130, gameObject, "Tutorial_SkillLearn__Show_SkillSlot2", true);
	}

	void Tutorial_SkillLearn__Show_SkillSlot2()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(-121, -376, 130, 130, gameObject, "Tutorial_SkillLearn__Click_SkillSlot");
	}

	void Tutorial_SkillLearn__Click_SkillSlot()
	{
		// Passes the chosen hero's slot-1 skill, the one that receives the learned skill, as the
		// message argument.
		P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_SkillSlot", _tempCharacterForSkillLearn.aSkill[1], SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_SkillLearn__Show_SkillLearnTabButton", 0.5f);
	}

	void Tutorial_SkillLearn__Show_SkillLearnTabButton()
	{
		ShowSelectBox(110, 20, 190, 84, gameObject, "Tutorial_SkillLearn__Click_SkillLearnTabButton");
	}

	void Tutorial_SkillLearn__Click_SkillLearnTabButton()
	{
		P3GlobalDatas.scriptPanelSkillMgr.SendMessage("OnClicked_TabButton_3", SendMessageOptions.DontRequireReceiver);	// 스킬 전수
		// A shorter 0.3 s delay is used here before highlighting the material skill.
		Invoke("Tutorial_SkillLearn__Show_MaterialSkill", 0.3f);
	}

	void Tutorial_SkillLearn__Show_MaterialSkill()
	{
		// Material slot 1 highlights the left card at x -70; any other value, in practice slot 2,
		// highlights the right card at x 194.
		if (iMaterialCharacterSkillSlotForSkillLearn == 1)
		{
			ShowSelectBox(-70, -168, 234, 124, gameObject, "Tutorial_SkillLearn__Click_MaterialSkill");
		}
		else
		{
			ShowSelectBox(194, -168, 234, 124, gameObject, "Tutorial_SkillLearn__Click_MaterialSkill");
		}
	}

	void Tutorial_SkillLearn__Click_MaterialSkill()
	{
		// Clicks the mini skill card at the material slot index on the hero list object; that
		// index is the 1 or 2 recorded by the selection.
		scriptUIHeroListObjForSkillLearn.SendMessage("OnClicked_SkillCardMini", scriptUIHeroListObjForSkillLearn.aScriptSkillCardMiniMgr[iMaterialCharacterSkillSlotForSkillLearn], SendMessageOptions.DontRequireReceiver);
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("스킬의 타겟이 동일하고 효과가 달라야 전수할 수 있어요.", "일본: '타겟이 동일한 스킬'을 가지고 있는 영웅 중에서 '효과가 다른 스킬'을 선택하면 ok입니다."));
		
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_SkillLearn__Show_SkillLearnButton", true);
	}

	void Tutorial_SkillLearn__Show_SkillLearnButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(0, -574, 310, 90, gameObject, "Tutorial_SkillLearn__Click_SkillLearnButton");
	}

	void Tutorial_SkillLearn__Click_SkillLearnButton()
	{
		// Registers the continuation before sending the learn click, so the result step runs once
		// the learn completes.
		SetTutorialContinueInfo(gameObject, "Tutorial_SkillLearn__Continue_SkillLearnComplete");
		P3GlobalDatas.scriptPanelSkillMgr.scriptUISkillLearnMgr.SendMessage("OnClicked_SkillLearn", SendMessageOptions.DontRequireReceiver);
		// Re-shows the same box over the learn button while the learn request is in progress.
		ShowSelectBox(0, -574, 310, 90, gameObject, "Tutorial_SkillLearn__Click_SkillLearnButton");
	}

	void Tutorial_SkillLearn__Continue_SkillLearnComplete()
	{
		// Hides the box and sets the SkillLearn flag before the result text appears.
		HideSelectBox();
		P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.SkillLearn);
		Invoke("Tutorial_SkillLearn__Show_SkillLearnResult", 0.5f);
	}

	void Tutorial_SkillLearn__Show_SkillLearnResult()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("전수는 100% 성공하며 재료가 된 영웅은 사라지니 주의하세요. 재료 영웅의 등급이 높을 수록 전수된 스킬의 발동확률이 높아지니 참고하세요.", "일본: 계승이 성공하면 재료가 된 HERO는 사라져 버리니 주의하세요. 참고로 재료로 한 HERO의 레벨이 높을수록 계승한 스킬의 발동 확률이 높아집니다."));
		ShowSelectBox(118, 132, 234, 124, gameObject, "Tutorial_SkillLearn__Show_BackButton", true);

		// Clears the material and hero-list references once the learn has finished.
		tempMaterialCharacter = null;
		scriptUIHeroListObjForSkillLearn = null;
	}

	void Tutorial_SkillLearn__Show_BackButton()
	{
		// Moves the skip button to the bottom while the back button at the top right (y 570) is
		// highlighted; Return_MainScene moves it back to y 560, so the two moves must stay paired.
		goTextTutorialSkipButton.transform.localPosition = new Vector3(306, -560, 0f);
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(274, 570, 100, 100, gameObject, "Tutorial_SkillLearn__Click_BackButton");
	}

	void Tutorial_SkillLearn__Click_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Closes the skill panel, then returns to the main scene after 0.5 s.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_SkillLearn__Return_MainScene", 0.5f);
	}

	void Tutorial_SkillLearn__Return_MainScene()
	{
		goTextTutorialSkipButton.transform.localPosition = new Vector3(306, 560, 0f);
		// Chains into the Reward8 tutorial.
		CheckAndShowTutorial(eTutorialType.Reward8);
	}

	//
	// Tutorial_Reward8
	//

	void Tutorial_Reward8()
	{
		// Same reward flow as Reward7 with reward id 1199; the offline letter again carries 1500
		// gold.
		if (P3GlobalDatas.bUseServer)
		{
			SetTutorialContinueInfo(gameObject, "Tutorial_Reward8__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(1199);
		}
		else
		{
			P3Letter letter = new P3Letter();
			// Takes the next serial and advances the shared counter, as in Reward7.
			letter.iLetterSN = P3GameMgr.Instance.iNextNewSN++;
			letter.iSendUserSN = 0;
			letter.strSendUserName = Util.NSL("도우미 올리브", string.Empty);
			letter.strMessage = Util.NSL("튜토리얼 보상", string.Empty);

			letter.letterAttachType = eLetterAttachType.Gold;
			letter.iLetterAttachType2 = 0;
			letter.iLetterAttachValue = 1500;

			letter.dtDeleteTime = System.DateTime.Now.AddDays(3);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
			++P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount;

			// Offline, the Reward8 flag is set locally before the completion message.
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward8);
			Tutorial_Reward8__Continue_Complete();
		}
	}

	void Tutorial_Reward8__Continue_Complete()
	{
		// Refreshes the letter display before the completion message is shown.
		P3GlobalDatas.UpdateLetter();
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", string.Empty), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", string.Empty), gameObject, "Tutorial_Reward8__Complete");
	}

	void Tutorial_Reward8__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		CloseTutorial();
	}

	//
	// Tutorial_HeroAwaken
	//

	private void Tutorial__SelectCharacterForHeroAwaken()
	{
		// Picks the first non-null member in party slots 1 to 4, with no grade or skill checks; if
		// every slot is empty, the character stays null.
		_tempCharacterForHeroAwaken = null;
		for (int i = 1; i <= 4; ++i)
		{
			P3Character tempCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i];
			if (tempCharacter != null)
			{
				_tempCharacterForHeroAwaken = tempCharacter;
				_iTempPartyIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex;
				_iTempPartySlotIndex = i;

				break;
			}

			if (_tempCharacterForHeroAwaken == null)
			{
				Debug.Log("Tutorial__SelectCharacterForSkillLearn : No hero for hero awake");
			}
		}
	}

	void Tutorial_HeroAwaken()
	{
		// The selection must run before the steps below, which read the chosen party and slot
		// indices.
		Tutorial__SelectCharacterForHeroAwaken();

		// With no hero in the party, awakening is skipped and Reward9 is shown instead.
		if (_tempCharacterForHeroAwaken == null)
		{
			Debug.LogError("@@@ Tutorial_HeroAwaken. no hero");
			CheckAndShowTutorial(eTutorialType.Reward9);
			return;
		}

		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("영웅을 강화할 수 있는 궁극의 방법이 있어요. 바로, 한계레벨을 증가시켜 주는 방법이예요.", string.Empty));
		
		ShowSelectBox(0, 0, 146, 240, gameObject, "Tutorial_HeroAwaken__Click_Hero");
		_scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex];
		// Places the box over the chosen hero, lifted 0.2 units on y, as in the skill-learn
		// sequence.
		SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f);
	}

	void Tutorial_HeroAwaken__Click_Hero()
	{
		scriptUITutorialTextBoxMgr.Close();
		P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_HeroAwaken__Show_HeroAwakenTabButton", 0.5f);
	}

	void Tutorial_HeroAwaken__Show_HeroAwakenTabButton()
	{
		ShowSelectBox(250, 48, 120, 92, gameObject, "Tutorial_HeroAwaken__Click_HeroAwakenTabButton", true);
	}

	void Tutorial_HeroAwaken__Click_HeroAwakenTabButton()
	{
		// The explanation follows right away with no Invoke delay, unlike the other tab switches.
		P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_TabButton_HeroAwaken", SendMessageOptions.DontRequireReceiver);
		Tutorial_HeroAwaken__Show_HeroAwakenExplain();
	}

	void Tutorial_HeroAwaken__Show_HeroAwakenExplain()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("각성은 총 5회에 걸쳐 한계레벨을 최대 40까지 올려줘요. 단, 각성에는 동일한 영웅이 재료로 필요해요.", "일본: 이 각성은 총 5회 실시하는 것이 가능하고, 레벨의 상한을 최대 40까지 올릴 수 있습니다. 그러나 이 각성에는 재료로서 같은 HERO가 필요합니다. "));
		
		// Full-screen box, with false passed explicitly as the last ShowSelectBox argument.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_HeroAwaken__Show_HeroAwakenExplain3", false);
	}

	void Tutorial_HeroAwaken__Show_HeroAwakenExplain3()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("영웅의 현재 한계레벨은 여기에 표시된답니다.", "일본: 아, HERO 레벨의 상한은 여기에 표시되어 있어요. 제대로 확인 둬 주세요. "));
		
		// Points at the small 60x60 area at (-174, 268); tapping it finishes the awakening
		// tutorial.
		ShowSelectBox(-174, 268, 60, 60, gameObject, "Tutorial_HeroAwaken__Complete", true);
	}

	void Tutorial_HeroAwaken__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Sets the HeroAwaken flag and sends it to the server, unlike the sequences above that
		// call SetTutorialTypeFlag directly.
		SetTutorialTypeFlagAndSendToServer(eTutorialType.HeroAwaken);
		// Closes the hero panel before chaining into Reward9.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
		CheckAndShowTutorial(eTutorialType.Reward9);
	}

	//
	// Tutorial_Reward9
	//

	void Tutorial_Reward9()
	{
		// Same reward flow with reward id 1299; the offline letter here carries 200 DP instead of
		// gold.
		if (P3GlobalDatas.bUseServer)
		{
			SetTutorialContinueInfo(gameObject, "Tutorial_Reward9__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(1299);
		}
		else
		{
			P3Letter letter = new P3Letter();
			// Takes the next letter serial and advances the shared counter.
			letter.iLetterSN = P3GameMgr.Instance.iNextNewSN++;
			letter.iSendUserSN = 0;
			letter.strSendUserName = Util.NSL("도우미 올리브", string.Empty);
			letter.strMessage = Util.NSL("튜토리얼 보상", string.Empty);

			letter.letterAttachType = eLetterAttachType.DP;
			letter.iLetterAttachType2 = 0;
			letter.iLetterAttachValue = 200;

			letter.dtDeleteTime = System.DateTime.Now.AddDays(3);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
			++P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount;

			// Offline, the Reward9 flag is set locally.
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward9);
			Tutorial_Reward9__Continue_Complete();
		}
	}

	void Tutorial_Reward9__Continue_Complete()
	{
		// Refreshes the letter display before the completion message is shown.
		P3GlobalDatas.UpdateLetter();
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", string.Empty), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", string.Empty), gameObject, "Tutorial_Reward9__Complete");
	}

	void Tutorial_Reward9__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		CloseTutorial();
	}

	//
	// Tutorial_WeekTower_Open
	//
	void Tutorial_WeekTower_Open()
	{
		// Already in tower mode skips the menu click and goes straight to revealing the tab.
		if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower)
		{
			Tutorial_WeekTower_Open__Open();
		}
		else
		{
			scriptUITutorialTextBoxMgr.Close();
			// Closes any text box before highlighting the tower menu button on the left.
			ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_WeekTower_Open__Click_Tower");
		}
	}

	void Tutorial_WeekTower_Open__Click_Tower()
	{
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.DontRequireReceiver);
		// Waits 0.5 s so the tower panel can open before its tab buttons are read.
		Invoke("Tutorial_WeekTower_Open__Open", 0.5f);
	}

	void Tutorial_WeekTower_Open__Open()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Reads the tab button at array index 6, so the tower panel must already be open and its
		// button array filled.
		GameObject newTabButton = P3GlobalDatas.scriptPanelTowerMgr.aButtonTabs[6].gameObject;
		GameObject newFx = MemoryPool.instance.AddObject("fx_new/ui_pop", newTabButton.transform.parent);
		// Places the effect at the tab's local position but 100 units lower on z, under the same
		// parent as the tab.
		newFx.transform.localPosition = new Vector3(newTabButton.transform.localPosition.x, newTabButton.transform.localPosition.y, newTabButton.transform.localPosition.z - 100.0f);
		// Gives the effect 0.1 s before the flag is set and the tabs refresh.
		Invoke("Tutorial_WeekTower_Open__Show_TabButton", 0.1f);
	}

	void Tutorial_WeekTower_Open__Show_TabButton()
	{
		// The flag is set before UpdateTabButtons is sent, so the refresh can use the new flag.
		SetTutorialTypeFlagAndSendToServer(eTutorialType.WeekTower_Open);
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage("UpdateTabButtons", SendMessageOptions.DontRequireReceiver);
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("영혼 던전 1~2층이 열렸습니다.", string.Empty));
		// Highlights the tab area at the top of the screen while the helper text announces the
		// opened floors.
		ShowSelectBox(5, 482, 130, 96, gameObject, "Tutorial_WeekTower_Open__Click_TabButton", true);
	}

	void Tutorial_WeekTower_Open__Click_TabButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Switches the tower panel to tab 3, then finishes after 0.5 s.
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_TabButton_3", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_WeekTower_Open__Complete", 0.5f);
	}

	void Tutorial_WeekTower_Open__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Chains into the WeekTower1_Clear tutorial.
		CheckAndShowTutorial(eTutorialType.WeekTower1_Clear);
	}
}
