/*
 * Runs the main-scene tutorial chains for achievement rewards, two reward grants, letter
 * collection, chapter clear, changing a party member, toggling formation, quick simulation and
 * opening the elite tower. Each Show step highlights an area with ShowSelectBox and gives it the
 * name of the method to run next. Each Click step then fires the real UI handler, through
 * SendMessage or a direct call, and schedules the next Show step with Invoke after a short delay
 * so the panel can open. Steps that wait on a server reply store a continuation with
 * SetTutorialContinueInfo just before starting the request. Sections hand off to one another
 * through CheckAndShowTutorial. The party and formation steps share _iTempPartySlotIndex,
 * _iTempPartyIndex and _scriptTempUIMainRoomHeroMgr across calls, and because every step is
 * referenced by a string name, renaming a method silently breaks the chain.
 */
#define _TUTORIAL_DEBUG
using System;
using UnityEngine;
using TutorialType = eTutorialType;


public partial class PanelTutorialMgr : MonoBehaviour {
#region // Tutorial_RecvAchievementReward
	// 업적 보상 튜토리얼	
	void Tutorial_RecvAchievementReward__Click_TabButton()
	{
		// The box that led here is hidden first, so it cannot be clicked again while the quest
		// panel switches tabs.
		HideSelectBox();
		
		// DontRequireReceiver means a missing handler does nothing instead of logging an error, so
		// the chain still moves on after the delay.
		P3GlobalDatas.scriptPanelQuestMgr.SendMessage("OnClicked_TabButton_3", SendMessageOptions.DontRequireReceiver);
		// The 0.8 s delay lets the tab switch take effect before the receive-all button is
		// highlighted at fixed screen coordinates.
		Invoke("Tutorial_RecvAchievementReward__Show_RecvAllButton", 0.8f);
	}

	void Tutorial_RecvAchievementReward__Show_RecvAllButton()
	{
		ShowSelectBox(0, -430, 160, 94, gameObject, "Tutorial_RecvAchievementReward__Click_RecvAllButton");
	}

	void Tutorial_RecvAchievementReward__Click_RecvAllButton()
	{
		HideSelectBox();

		// The continuation is stored before the reward request starts, so it is already in place
		// however soon the result comes back.
		SetTutorialContinueInfo(gameObject, "Tutorial_RecvAchievementReward__Show_ResultClose");
		P3GlobalDatas.scriptPanelQuestMgr.OnClicked_RewardAllRecv();
	}

	void Tutorial_RecvAchievementReward__Show_ResultClose()
	{
		// The OverSystemMsg variant is used because the close button belongs to the result dialog
		// that the reward call brings up.
		ShowSelectBoxOverSystemMsg(0, -256, 140, 90, gameObject, "Tutorial_RecvAchievementReward__Click_ResultClose");
	}

	void Tutorial_RecvAchievementReward__Click_ResultClose()
	{
		// Closes the result dialog by sending its own Ok handler, as if the player had pressed it.
		P3GlobalDatas.scriptMainSceneMgr.systemMessagePanelMgr.SendMessage("OnClicked_Ok", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_RecvAchievementReward__Show_BackButton", 0.5f);
	}

	void Tutorial_RecvAchievementReward__Show_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		// The back button sits at (274, 488), the same spot used by the back-button steps in the
		// letter and chapter-clear sections.
		ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_RecvAchievementReward__Click_BackButton");
	}

	void Tutorial_RecvAchievementReward__Click_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();

		// Closes the quest panel. Return_MainScene runs 0.5 s later, once the main scene shows
		// again.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);

		Invoke("Tutorial_RecvAchievementReward__Return_MainScene", 0.5f);
	}

	void Tutorial_RecvAchievementReward__Return_MainScene()
	{
		// Hands off to the Reward1 section.
		CheckAndShowTutorial(eTutorialType.Reward1);
	}
#endregion


#region // Tutorial_Reward1
	void Tutorial_Reward1()
	{
		// Both branches end in Tutorial_Reward1__Continue_Complete. Online it runs as the stored
		// continuation once the server answers request 305. Offline it is called directly, after a
		// letter has been built locally.
		if (P3GlobalDatas.bUseServer)
		{
			SetTutorialContinueInfo(gameObject, "Tutorial_Reward1__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(305);
		}
		else
		{
			Debug.LogError("@@@ Tutorial_Reward1. offline.");

			// 로컬 테스트용 코드.
			P3Letter letter = new P3Letter {
				iLetterSN = P3GameMgr.Instance.iNextNewSN++,
				
				iSendUserSN = 0,
				strSendUserName = Util.NSL("도우미 올리브", ""),
				strMessage = Util.NSL("튜토리얼 보상", ""),
				letterAttachType = eLetterAttachType.Jewel,
				iLetterAttachType2 = 0,
				iLetterAttachValue = 10,
				dtDeleteTime = DateTime.Now.AddDays(3)
			};

			// The serial comes from iNextNewSN++, so each letter made this way gets a new number
			// and the counter moves on. The new-letter count is also raised here, because
			// AddLetter is not relied on to do it.
			P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
			P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount++;

			// Offline, the progress flag is set only locally. Nothing is sent to the server,
			// unlike the SetTutorialTypeFlagAndSendToServer calls in other sections.
			P3TutorialMgr.SetTutorialTypeFlag(TutorialType.Reward1);
			
			Tutorial_Reward1__Continue_Complete();
		}
	}
	
	void Tutorial_Reward1__Continue_Complete()
	{
		// The letter data is refreshed before the message appears, so the letter box already holds
		// the reward when the player is told to check it.
		P3GlobalDatas.UpdateLetter();
		
		// 완료 메시지.
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", ""), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", ""), gameObject, "Tutorial_Reward1__Complete");
	}

	void Tutorial_Reward1__Complete()
	{
		// Closes the completion message and moves on to the RecvLetter section.
		SystemMsgMgr.Instance.CloseMessage();
		CheckAndShowTutorial(eTutorialType.RecvLetter);
	}
#endregion


#region // Tutorial_RecvLetter
	void Tutorial_RecvLetter()
	{
		// The helper text box is closed so only the highlighted letter-box menu button is shown.
		scriptUITutorialTextBoxMgr.Close();
		
		ShowSelectBox(168, 516, 90, 90, gameObject, "Tutorial_RecvLetter__Click_LetterBoxMenu");
	}

	void Tutorial_RecvLetter__Click_LetterBoxMenu()
	{
		HideSelectBox();

		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_LetterBox", SendMessageOptions.DontRequireReceiver);
		// This panel gets a full 1.0 s to open, longer than the 0.8 s the quest tab gets.
		Invoke("Tutorial_RecvLetter__Show_RecvAllButton", 1.0f);
	}

	void Tutorial_RecvLetter__Show_RecvAllButton()
	{
		ShowSelectBox(120, -424, 146, 90, gameObject, "Tutorial_RecvLetter__Click_RecvAllButton");
	}

	void Tutorial_RecvLetter__Click_RecvAllButton()
	{
		HideSelectBox();
		
		SetTutorialContinueInfo(gameObject, "Tutorial_RecvLetter__Show_ResultClose");
		// The continuation is stored before RecvAll runs, so the result-close step follows
		// whenever the receive finishes.
		P3GlobalDatas.scriptPanelLetterBoxMgr.OnClicked_RecvAll();
	}

	void Tutorial_RecvLetter__Show_ResultClose()
	{
		// Same pattern as the achievement result close, but the dialog's button sits lower, at y
		// -295.
		ShowSelectBoxOverSystemMsg(0, -295, 140, 90, gameObject, "Tutorial_RecvLetter__Click_ResultClose");
	}

	void Tutorial_RecvLetter__Click_ResultClose()
	{
		// Dismisses the receive result through the system message panel's Ok handler.
		P3GlobalDatas.scriptMainSceneMgr.systemMessagePanelMgr.SendMessage("OnClicked_Ok", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_RecvLetter__Show_BackButton", 0.5f);
	}

	void Tutorial_RecvLetter__Show_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_RecvLetter__Click_BackButton");

		// Phase1Complete is recorded and sent as soon as the back button is shown, not when it is
		// clicked.
		SetTutorialTypeFlagAndSendToServer(eTutorialType.Phase1Complete);
	}

	void Tutorial_RecvLetter__Click_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();

		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
		// Closes the letter-box panel and returns to the main scene 0.5 s later.
		Invoke("Tutorial_RecvLetter__Return_MainScene", 0.5f);
	}

	void Tutorial_RecvLetter__Return_MainScene()
	{
		// 첫 접속 출석 체크.
		if (P3GlobalDatas.bIsCheckAttendance == false && (int)P3TutorialMgr.GetTutotialTypeFlag() >= 399)
		{
			P3GlobalEventMgr.Instance.CheckAttendance();
		}
		
		// Unlike the other sections, this one does not chain to another tutorial. It closes the
		// tutorial here.
		CloseTutorial();
	}
#endregion

#region // Tutorial_RecvChapterClear
	void Tutorial_RecvChapterClear()
	{
		// This entry records RecvChapterClear on the server and goes straight on to
		// ChangePartyMember.
		SetTutorialTypeFlagAndSendToServer(eTutorialType.RecvChapterClear);
		
		CheckAndShowTutorial(eTutorialType.ChangePartyMember);
	}

	void Tutorial_RecvChapterClear__Click_LetterBoxMenu()
	{
		scriptUITutorialTextBoxMgr.Close();
		HideSelectBox();
		
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_LetterBox", SendMessageOptions.DontRequireReceiver);
		// A 0.5 s delay is used here, shorter than the 1.0 s used when RecvLetter opens the same
		// letter box.
		Invoke("Tutorial_RecvChapterClear__Show_RecvButton", 0.5f);
	}
	
	void Tutorial_RecvChapterClear__Show_RecvButton()
	{
		// Highlights the receive button of a single letter, not the receive-all button.
		ShowSelectBox(266, 328, 100, 100, gameObject, "Tutorial_RecvChapterClear__Click_RecvButton");
	}

	void Tutorial_RecvChapterClear__Click_RecvButton()
	{
		HideSelectBox();
		
		SetTutorialContinueInfo(gameObject, "Tutorial_RecvChapterClear__Show_ResultClose");
		// RecvFirstLetter receives one letter. The stored continuation then shows the close box
		// for its result.
		P3GlobalDatas.scriptPanelLetterBoxMgr.RecvFirstLetter();
	}

	void Tutorial_RecvChapterClear__Show_ResultClose()
	{
		ShowSelectBoxOverSystemMsg(0, -100, 140, 90, gameObject, "Tutorial_RecvChapterClear__Click_ResultClose");
	}

	void Tutorial_RecvChapterClear__Click_ResultClose()
	{
		// The result is closed through the hero-summon confirm handler, reached through the
		// letter-box manager, not through the system message panel.
		P3GlobalDatas.scriptPanelLetterBoxMgr.scriptMainSceneHeroSummonMgr.SendMessage("OnClicked_HeroConfirm", SendMessageOptions.DontRequireReceiver);
		// 0.3 s is enough before the back button is shown.
		Invoke("Tutorial_RecvChapterClear__Show_BackButton", 0.3f);
	}

	void Tutorial_RecvChapterClear__Show_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_RecvChapterClear__Click_BackButton");
	}

	void Tutorial_RecvChapterClear__Click_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();

		// Same close-and-return as the other sections. After 0.5 s it hands off to
		// ChangePartyMember.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_RecvChapterClear__Return_MainScene", 0.5f);
	}

	void Tutorial_RecvChapterClear__Return_MainScene()
	{
		CheckAndShowTutorial(eTutorialType.ChangePartyMember);
	}
#endregion
	
	
#region // Tutorial_ChangePartyMember
	void Tutorial_ChangePartyMember()
	{
		scriptUITutorialTextBoxMgr.Init(
			eTutorialHelperType.Standard,
			eTutorialHelperPosition.Left,
			Util.NSL("이번에는 파티원을 변경하는 법을 알려줄께요.", "일본: 파티원을 변경하는 방법에 대해 설명할께요. "));
			
		// A 1100x1300 box covers the whole screen, so a tap anywhere moves on to the hero step.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_ChangePartyMember__Show_Heros");
	}

	void Tutorial_ChangePartyMember__Show_Heros()
	{
		// The search returns the highest slot from 4 down to 1 that holds a member whose
		// propensity_type is not 2. The loop stops at the first slot that passes both checks, and
		// slot 0 is never looked at. For example, if slot 4 is empty, slot 3 has propensity_type 2
		// and slot 2 passes, the result is 2. A result of 0 means no slot qualified.
		_iTempPartySlotIndex = 0;
		for (int i = 4; i > 0; --i)
		{
			if (P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i] == null)
				continue;

			if (P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i].tiCharacter.propensity_type == 2)
				continue;

			if (0 < _iTempPartySlotIndex)
			{
				P3Character currentFarrestToDrop = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[_iTempPartySlotIndex];

				if (currentFarrestToDrop.tiCharacter.grade < P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i].tiCharacter.grade)
					continue;

				if (currentFarrestToDrop.iLevel < P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i].iLevel)
					continue;
			}

			_iTempPartySlotIndex = i;
			break;
		}
		
		// The party index and slot are kept in fields, because the click step runs later from an
		// Invoke-free callback and has no other way to find the hero.
		_iTempPartyIndex = P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex;
		
		// When a hero was found, the box follows that hero's on-screen object. Otherwise a fixed
		// strip is shown and the stored hero manager is set to null, so the click step sends no
		// click.
		if (0 < _iTempPartySlotIndex)
		{
			scriptUITutorialTextBoxMgr.Init(
				eTutorialHelperType.Standard,
				eTutorialHelperPosition.Left,
				Util.NSL("먼저 파티에서 변경할 영웅을 선택하세요. 다시 복귀 시킬 수 있으니 걱정 안 해도 돼요.",
				"일본: 먼저 파티에서 제거하고 싶은 HERO을 선택하세요. 이 HERO는 나중에 복귀 시킬 수 있으므로, 걱정하지 마세요."));
			
			ShowSelectBox(0, 0, 146, 240, gameObject, "Tutorial_ChangePartyMember__Click_Hero");

			_scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex];
			// The box is moved to the hero object's world position, raised by 0.2 on y.
			SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f);
		}
		else
		{
			scriptUITutorialTextBoxMgr.Init(
				eTutorialHelperType.Standard,
				eTutorialHelperPosition.Left,
				Util.NSL("먼저 파티에서 변경할 영웅을 선택하세요. 다시 복귀 시킬 수 있으니 걱정 안 해도 돼요.",
				"푸른색 말풍선 출력"));

			ShowSelectBox(0, 300, 600, 160, gameObject, "Tutorial_ChangePartyMember__Click_Hero");
			_scriptTempUIMainRoomHeroMgr = null;
		}
	}

	void Tutorial_ChangePartyMember__Click_Hero()
	{
		scriptUITutorialTextBoxMgr.Close();
		// This step clicks the hero object found above, when one was found.
		if (_scriptTempUIMainRoomHeroMgr != null)
			_scriptTempUIMainRoomHeroMgr.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		
		// Waits 0.5 s for the hero's popup menu before explaining its buttons.
		Invoke("Tutorial_ChangePartyMember__Show_UnsummonButton", 0.5f);
	}
	
	void Tutorial_ChangePartyMember__Show_UnsummonButton()
	{
		ShowTextBox(0, -440,
			Util.NSL("소환해제는 영웅을 소환 해제하고\n등급에 따라 여러가지 보상을 받을수 있어요.",
			"일본: 참고로, 더 이상 사용하지 않는 HERO는 계약 해제를 할 수 있습니다. 해제하면 HERO의 레어도에 따라 다양한 보상을 받을 수 있어요."));
			
		// The popup's three buttons sit at x -220, 0 and 220 on y -563. This box and the next one
		// only advance the explanation and send no click to the button they highlight.
		ShowSelectBox(-220, -563, 188, 96, gameObject, "Tutorial_ChangePartyMember__Show_PartyExitButton", true);
	}

	void Tutorial_ChangePartyMember__Show_PartyExitButton()
	{
		ShowTextBox(0, -440,
			Util.NSL("파티탈퇴는 영웅을 파티에서 빼기만 한답니다.",
			"일본: 파티에서 제거하고 싶은 HERO을 선택하고, 그 다음은 파티에서 제외 버튼을 누르는 것으로 완료입니다. "));

		ShowSelectBox(0, -563, 188, 96, gameObject, "Tutorial_ChangePartyMember__Show_PartyMemberChangeButton", true);
	}
	
	void Tutorial_ChangePartyMember__Show_PartyMemberChangeButton()
	{
		ShowTextBox(0, -440, Util.NSL("이번에는 교체하기를 선택해볼께요.",
																		"일본: 그럼 HERO의 교체를 해 봅시다. "));
		
		// Only this button's step goes on to send a real click.
		ShowSelectBox(220, -563, 188, 96, gameObject, "Tutorial_ChangePartyMember__Click_PartyMemberChangeButton");
	}

	void Tutorial_ChangePartyMember__Click_PartyMemberChangeButton()
	{
		HideTextBox();
		
		// Opens the hero selection screen for the party. The next step waits 1.0 s for it.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_HeroSelect_Party", SendMessageOptions.DontRequireReceiver);

		Invoke("Tutorial_ChangePartyMember__Show_SelectHero", 1.0f);
	}

	void Tutorial_ChangePartyMember__Show_SelectHero()
	{
		// ChangePartyMember is flagged locally here, at the explanation step, before the player
		// has backed out.
		P3TutorialMgr.SetTutorialTypeFlag(TutorialType.ChangePartyMember);

		ShowTextBox(0, 0, Util.NSL("여기에 영웅이 표시 되는거야!",
			"일본: 여기에 HERO가\n표시되는거야!"));

		scriptUITutorialTextBoxMgr.Init(
			eTutorialHelperType.Standard,
			eTutorialHelperPosition.Left,
			Util.NSL("보유한 영웅 중 대신 파티에 편성할 영웅을 선택하면 교체가 완료돼요. 나중에 더 좋은 영웅을 얻었다면 파티교체! 잊지마세요.",
				"일본: 새로운 파티에 넣고 싶은 HERO를 선택하면 교환이 완료됩니다. 더 강한 HERO를 소환했다면, 이렇게 즉시 교체하면 좋아요. "));

		// A 540x600 box over the hero list acts as tap-to-continue.
		ShowSelectBox(0, 0, 540, 600, gameObject, "Tutorial_ChangePartyMember__Back1", true);
	}
	
	void Tutorial_ChangePartyMember__Back1()
	{
		HideTextBox();
		scriptUITutorialTextBoxMgr.Close();
		// PrevPanel is sent twice, 1.0 s apart: here and in Back2. This backs out of the selection
		// screen and then the popup before the hand-off to PartyFormation.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);

		Invoke("Tutorial_ChangePartyMember__Back2", 1.0f);
	}

	void Tutorial_ChangePartyMember__Back2()
	{
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_ChangePartyMember__Return_MainScene", 1.0f);
	}

	void Tutorial_ChangePartyMember__Return_MainScene()
	{
		CheckAndShowTutorial(eTutorialType.PartyFormation);
	}
#endregion


#region // Tutorial_PartyFormation
	void Tutorial_PartyFormation()
	{
		scriptUITutorialTextBoxMgr.Init(
			eTutorialHelperType.Standard,
			eTutorialHelperPosition.Right,
			Util.NSL("이번에는 전투에서의 진형 설정 방법을 알려줄께요. 파티의 영웅마다 공격과 방어중 하나를 선택할 수 있어요.",
				"일본: 멤버의 전투 스타일을 설정하는 방법에 대해 가르쳐 드리죠! HERO는 각각 공격과 방어 중 하나를 선택할 수 있어요. "));
			
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_PartyFormation__Show_FormationButtons1");
	}

	void Tutorial_PartyFormation__Show_FormationButtons1()
	{
		// Takes the lowest occupied slot from 1 to 4. If all of them are empty,
		// _iTempPartySlotIndex keeps the value left from the ChangePartyMember search.
		for (int i = 1; i <= 4; ++i)
		{
			if (P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i] != null)
			{
				_iTempPartySlotIndex = i;
				break;
			}
		}
		
		_iTempPartyIndex = P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex;
		
		// This hero manager is looked up once and reused by both formation clicks and both
		// placements of the box.
		_scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex];
		
		scriptUITutorialTextBoxMgr.Init(
			eTutorialHelperType.Standard,
			eTutorialHelperPosition.Right,
			Util.NSL("한번 변경해볼까요?", 
			"일본: 조금 변경하여 볼까요?"));
			
		ShowSelectBox(0, 0, 100, 60, gameObject, "Tutorial_PartyFormation__Click_FormationButtons1");
		// The 100x60 box is placed on that hero's formation button, not on the hero.
		SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.goFormationButton.transform.position.x, _scriptTempUIMainRoomHeroMgr.goFormationButton.transform.position.y);
	}

	void Tutorial_PartyFormation__Click_FormationButtons1()
	{
		scriptUITutorialTextBoxMgr.Close();
		
		// The continuation is stored before the toggle, so the outcome step runs after the
		// formation change is handled.
		SetTutorialContinueInfo(gameObject, "Tutorial_PartyFormation__Continue_FormationChangeComplete1");
		_scriptTempUIMainRoomHeroMgr.SendMessage("OnClicked_Formation", SendMessageOptions.DontRequireReceiver);
	}

	void Tutorial_PartyFormation__Continue_FormationChangeComplete1()
	{
		// Reads the slot's Formation value after the toggle. True shows the message for a hero
		// that moved forward to defense, false the one for a hero that moved back to attack.
		if (P3GameMgr.Instance.partyListMgr.currentPartyMgr.Formation[_iTempPartySlotIndex])
		{
			scriptUITutorialTextBoxMgr.Init(
				eTutorialHelperType.Standard,
				eTutorialHelperPosition.Right,
				Util.NSL("영웅이 앞으로 나오면서 방어로 바뀌었죠? 방어로 설정된 영웅은 방어력이 증가하고 적에게 공격 받을 확률이 높아진답니다.",
				""));
		}
		else
		{
			scriptUITutorialTextBoxMgr.Init(
				eTutorialHelperType.Standard,
				eTutorialHelperPosition.Right,
				Util.NSL("영웅이 뒤로 들어가면서 공격으로 바뀌었죠? 공격으로 설정된 영웅은 공격력이 증가하고 적에게 공격 받을 확률이 낮아진답니다.",
				""));
		}

		// A full-screen tap leads to the second toggle.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_PartyFormation__Show_FormationButtons2");
	}

	void Tutorial_PartyFormation__Show_FormationButtons2()
	{
		scriptUITutorialTextBoxMgr.Init(
			eTutorialHelperType.Standard,
			eTutorialHelperPosition.Right,
			Util.NSL("한번 더 변경해볼까요?", 
			"일본: 그럼 다시 한번 변경하여 봅시다. 주인님의 뇌에 각인되도록 제대로 복습해 두세요. "));
			
		ShowSelectBox(0, 0, 100, 60, gameObject, "Tutorial_PartyFormation__Click_FormationButtons2");
		SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.goFormationButton.transform.position.x, _scriptTempUIMainRoomHeroMgr.goFormationButton.transform.position.y);
	}

	void Tutorial_PartyFormation__Click_FormationButtons2()
	{
		// Unlike the first toggle, the text box is not closed here before the click.
		SetTutorialContinueInfo(gameObject, "Tutorial_PartyFormation__Continue_FormationChangeComplete2");

		_scriptTempUIMainRoomHeroMgr.SendMessage("OnClicked_Formation", SendMessageOptions.DontRequireReceiver);
	}

	void Tutorial_PartyFormation__Continue_FormationChangeComplete2()
	{
		// The second toggle reverses the first one, so this usually picks the opposite message.
		if (P3GameMgr.Instance.partyListMgr.currentPartyMgr.Formation[_iTempPartySlotIndex])
		{
			scriptUITutorialTextBoxMgr.Init(
				eTutorialHelperType.Standard,
				eTutorialHelperPosition.Right,
				Util.NSL("이번에는 영웅이 앞으로 나오면서 방어로 바뀌었죠? 방어로 설정된 영웅은 방어력이 증가하고 적에게 공격 받을 확률이 높아진답니다.", 
					"일본: HERO가 앞으로 나오고 방어로 설정되었습니다. 방어에 설정된 HERO는 방어력이 증가하고 적으로부터 공격받을 확률이 높아집니다. "));
		}
		else
		{
			scriptUITutorialTextBoxMgr.Init(
				eTutorialHelperType.Standard,
				eTutorialHelperPosition.Right,
				Util.NSL("이번에는 영웅이 뒤로 들어가면서 공격으로 바뀌었죠? 공격으로 설정된 영웅은 공격력이 증가하고 적에게 공격 받을 확률이 낮아진답니다.", 
					"일본: HERO가 뒤로 이동하고 공격으로 바뀌었어요. 공격으로 설정하면 HERO는 공격력이 증가하고 적으로부터 공격 받을 확률이 낮아집니다. "));
		}

		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_PartyFormation__Show_FormationBasic");
	}

	void Tutorial_PartyFormation__Show_FormationBasic()
	{
		scriptUITutorialTextBoxMgr.Init(
			eTutorialHelperType.Standard,
			eTutorialHelperPosition.Right,
			Util.NSL("방어력이 높은 영웅은 방어형, 공격력이 높은 영웅은 공격형으로 설정하는 것이 기본이예요. 잊지마세요~", 
				"일본: 방어력이 높은 HERO는 방어로 설정하고, 반대로 공격력이 높은 경우는 공격으로 설정하는 것이 기본 ··· 제대로 기억 했나요? 이제 절대 잊지 말아요! "));

		// After the summary, a full-screen tap ends the section and goes on to Reward2.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_PartyFormation__Complete");
	}

	void Tutorial_PartyFormation__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();

		CheckAndShowTutorial(eTutorialType.Reward2);
	}
#endregion


#region // Tutorial_Reward2
	void Tutorial_Reward2()
	{
		// Mirrors Reward1. Online it sends request 499 and waits. Offline it builds a local letter
		// with 1500 Gold, flags Reward2 and calls the continuation directly.
		if (P3GlobalDatas.bUseServer)
		{
			SetTutorialContinueInfo(gameObject, "Tutorial_Reward2__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(499);
		}
		else
		{
			// 로컬 테스트용 코드.
			P3Letter letter = new P3Letter {
				iLetterSN = P3GameMgr.Instance.iNextNewSN++,
				iSendUserSN = 0,
				strSendUserName = Util.NSL("도우미 올리브", ""),
				strMessage = Util.NSL("튜토리얼 보상", ""),
				letterAttachType = eLetterAttachType.Gold,
				iLetterAttachType2 = 0,
				iLetterAttachValue = 1500,
				dtDeleteTime = DateTime.Now.AddDays(3)
			};
			
			// As in Reward1, the letter is added and the new-letter count is raised separately.
			P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
			P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount++;
			
			P3TutorialMgr.SetTutorialTypeFlag(TutorialType.Reward2);
			
			Tutorial_Reward2__Continue_Complete();
		}
	}

	void Tutorial_Reward2__Continue_Complete()
	{
		// Letters are refreshed before the message that tells the player to check the letter box.
		P3GlobalDatas.UpdateLetter();
		
		// 완료 메시지.
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", ""), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", ""), gameObject, "Tutorial_Reward2__Complete");
	}

	void Tutorial_Reward2__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		// This ends the tutorial chain for this phase.
		CloseTutorial();
	}
#endregion


#region // Tutorial_Simulation
	void Tutorial_Simulation()
	{
		// If the tower screen is already open, the tower button step is skipped.
		if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower) {
			Tutorial_Simulation__Open();
		}
		else {
			scriptUITutorialTextBoxMgr.Close();
			
			ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_Simulation__Click_Tower");
		}
	}

	void Tutorial_Simulation__Click_Tower()
	{
		// The tower menu is opened through the main scene. Open follows after 1.0 s.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_Simulation__Open", 1.0f);
	}
	
	void Tutorial_Simulation__Open()
	{
		scriptUITutorialTextBoxMgr.Close();

		GameObject AButtonMaster  = P3GlobalDatas.scriptPanelTowerMgr.goBattleSimulation;

		// Spawns the pooled effect under the simulation button's parent, at the button's local
		// position with z reduced by 100.
		GameObject quick_simulation_powder = MemoryPool.instance.AddObject("fx_new/ui_pop", AButtonMaster.transform.parent);
		quick_simulation_powder.transform.localPosition = new Vector3(AButtonMaster.transform.localPosition.x, AButtonMaster.transform.localPosition.y, AButtonMaster.transform.localPosition.z - 100);

		// The message follows 0.1 s later, while the effect is playing.
		Invoke("Tutorial_Simulation__Show_SimulationMsg", 0.1f);
	}

	void Tutorial_Simulation__Show_SimulationMsg()
	{
		// Simulation is recorded before the tower panel refreshes its simulation object, so the
		// refresh sees the new flag.
		SetTutorialTypeFlagAndSendToServer(eTutorialType.Simulation);
		
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage("UpdateBattleSimulationGameObject", SendMessageOptions.DontRequireReceiver);
		
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
			Util.NSL("모험에 성공한 던전은 빠른진행 티켓을 사용하여 탐험없이 클리어할 수 있어요. 티켓 20개를 드렸으니 한번 진행해볼까요?",
			"한 번 클리어 한 던전은 스킵 아이템을 사용하면 탐색하지 않고 클리어 할 수 있습니다. 일단 스킵 아이템을 드릴께요. 시험해 볼까요?"));

		ShowSelectBox(234, 328, 150, 150, gameObject, "Tutorial_Simulation__Show_SimulationButton", true);
	}

	void Tutorial_Simulation__Show_SimulationButton()
	{
		scriptUITutorialTextBoxMgr.Close();

		// A smaller box is placed slightly higher than the tap-to-continue area, over the
		// simulation button.
		ShowSelectBox(234, 367, 140, 96, gameObject, "Tutorial_Simulation__Click_SimulationButton");
	}

	void Tutorial_Simulation__Click_SimulationButton()
	{
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_ButtonBattleSimulation", SendMessageOptions.DontRequireReceiver);

		// The floor box is shown right after the click, with no delay.
		ShowSelectBox(220, 30, 140, 102, gameObject, "Tutorial_Simulation__Click_FloorSimulation");
	}

	void Tutorial_Simulation__Click_FloorSimulation()
	{
		SetTutorialContinueInfo(gameObject, "Tutorial_Simulation__Continue_SimulationComplete");
		// Floor 1's object starts the simulation. Offline no reply arrives, so the completion step
		// is called directly; online the stored continuation runs it.
		P3GlobalDatas.scriptPanelTowerMgr.GetFloorObj(1).SendMessage("OnClicked_BattleSimulation", SendMessageOptions.DontRequireReceiver);

		if (P3GlobalDatas.bUseServer == false)
		{
			Tutorial_Simulation__Continue_SimulationComplete();
		}
	}

	void Tutorial_Simulation__Continue_SimulationComplete()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
			Util.NSL("빠른 진행 시 영웅 경험치는 획득할 수 없지만 유저 경험치와 던전 보상은 획득 가능해요. 티켓은 상점에서 구입할 수 있으니 참고하세요.",
			"일본: 스킵 모드에서는 HERO의 경험치는 입수할 수 없지만, 플레이어의 경험치와 던전 보상은 받을 수 있습니다. 스킵 아이템은 상점에서 구입할 수 있어요. "));
		
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_Simulation__Show_ResultConfirm", true);
	}

	void Tutorial_Simulation__Show_ResultConfirm()
	{
		scriptUITutorialTextBoxMgr.Close();
		
		// Highlights the confirm button on the simulation result.
		ShowSelectBox(0, -394, 176, 90, gameObject, "Tutorial_Simulation__Click_ResultConfirm", true);
	}
	
	void Tutorial_Simulation__Click_ResultConfirm()
	{
		// Closes the simulation reward view. After 0.3 s the premium explanation is shown.
		P3GlobalDatas.scriptPanelTowerMgr.scriptUIBattleSimulationMgr.SendMessage("OnClicked_RewardClose", SendMessageOptions.DontRequireReceiver);

		Invoke("Tutorial_Simulation__Show_Premium", 0.3f);
	}

	void Tutorial_Simulation__Show_Premium()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
			Util.NSL("프리미엄 빠른진행을 사용하면 던전에서 영웅들이 경험치를 획득할 수 있습니다.", "일본: 참고로 프리미엄 스킵 아이템을 사용하면 일반 스킵 모드와는 달리 HERO의 경험치도 획득 할 수 있게 됩니다."));
		
		ShowSelectBox(274, 290, 96, 96, gameObject, "Tutorial_Simulation__Complete", true);
	}

	void Tutorial_Simulation__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		
		// The box is hidden before the hand-off, so no stale highlight stays on the tower screen.
		HideSelectBox();
		
		CheckAndShowTutorial(eTutorialType.EliteTower_Open);
	}


#endregion


#region // Tutorial_EliteTower_Open
	void Tutorial_EliteTower_Open()
	{
		// Same entry as Simulation: open the tower first if needed, otherwise go straight to the
		// opening step.
		if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower) {
			Tutorial_EliteTower_Open__Open();
		}
		else {
			scriptUITutorialTextBoxMgr.Close();
			
			ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_EliteTower_Open__Click_Tower");
		}
	}

	void Tutorial_EliteTower_Open__Click_Tower()
	{
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.DontRequireReceiver);
		// Here the delay after opening the tower is 0.5 s, compared with 1.0 s in the simulation
		// section.
		Invoke("Tutorial_EliteTower_Open__Open", 0.5f);
	}
#endregion
}
