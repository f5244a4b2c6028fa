/*
 * Runs the item-enchant, item re-enchant, item transfer, hero-enchant, skill-enchant and reward
 * tutorials as chains of small steps. Each step shows a helper text box, a highlight box, or both,
 * and passes the name of the next step as a string callback. Other steps imitate player taps by
 * sending UI messages to the game panels, then use Invoke with a short delay so the opened panel
 * exists before the next step uses it. Steps share the chosen party index, slot index, character
 * and item through instance fields, so later steps rely on earlier ones having set them. Reward
 * steps either send a server request and register a continuation, or build a mailbox letter
 * locally and call the continuation at once.
 */
using System;
using UnityEngine;

public partial class PanelTutorialMgr : MonoBehaviour
{
	/// <summary>
	/// If the item equip screen is already open, the navigation steps are skipped and the
	/// explanation starts at once. Otherwise a character is chosen first, and with no candidate the
	/// tutorial goes straight to the Reward4 tutorial.
	/// </summary>
	private void Tutorial_ItemEnchant2()
	{
		// 아이템 강화화면에 있을 경우 바로 단계용
		if(P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.ItemEquip)
		{
			Tutorial_ItemEnchant2__Show_ItemEnchantExplain2();
			return;
		}

		// Cleared first so that the null check below reflects only what the selection call sets,
		// not a character left over from an earlier run.
		_tempCharacterForItemEnchant	= null;

		Tutorial__SelectCharacterForItemEnchant(1);

		if(_tempCharacterForItemEnchant == null)
		{
			CheckAndShowTutorial(eTutorialType.Reward4);
			return;
		}

		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("아이템 강화를 한번 더 해볼까요?", "일본: 장비의 강화를 다시 시도해 볼까요?"));
		// A 1100x1300 box at the origin covers the whole screen, so any tap moves on to the hero
		// click step.
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_ItemEnchant2__Click_Hero", false);
	}

	private void Tutorial_ItemEnchant2__Click_Hero()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("아이템 상세정보창으로 이동해서...", "일본: 장비 정보 화면으로 이동해서 ..."));
		// Taps the hero card found through the shared party and slot indices, opening that hero's
		// panel. The 0.5 second delay lets the panel appear before the equip slot is looked up.
		P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_ItemEnchant2__Click_EquipSlot", 0.5f);
	}

	private void Tutorial_ItemEnchant2__Click_EquipSlot()
	{
		// Always uses equip slot 4 of the hero panel and taps the item icon found under it.
		UIItemIconMgr	scriptUIItemIconMgr	= P3GlobalDatas.scriptPanelMainHeroMgr.aEquipItems[4].GetComponentInChildren<UIItemIconMgr>();
		scriptUIItemIconMgr.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_ItemEnchant2__Click_ItemEnchantTabButton", 1.0f);
	}

	private void Tutorial_ItemEnchant2__Click_ItemEnchantTabButton()
	{
		P3GlobalDatas.scriptPanelItemEquipMgr.SendMessage("OnClicked_TabButton_ItemEnchant", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_ItemEnchant2__Show_ItemEnchantExplain2", 0.5f);
	}

	private void Tutorial_ItemEnchant2__Show_ItemEnchantExplain2()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("강화 단계마다 운이 좋다면 좋은 옵션이 추가될 수 있어요. 한번 더 강화해볼까요?", "일본: 운이 좋다면, 장비를 강화하여 추가로 효과를 얻을 수 있습니다. 다시 강화 해 볼까요? "));
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_ItemEnchant2__Show_MaterialItem", false);
	}

	private void Tutorial_ItemEnchant2__Show_MaterialItem()
	{
		scriptUITutorialTextBoxMgr.Close();
		// The helper text is closed and only a 106x106 box over the material item is shown, so the
		// player must tap that spot.
		ShowSelectBox(-261, 92, 106, 106, gameObject, "Tutorial_ItemEnchant2__Click_MaterialItem", false);
	}

	private void Tutorial_ItemEnchant2__Click_MaterialItem()
	{
		// tempItemForTutorial is the message argument here and in the enchant and OK messages
		// below, so all three act on the same item.
		P3GlobalDatas.scriptPanelItemEquipMgr.scriptUIItemEnchantMgr.SendMessage("OnClicked_Item", tempItemForTutorial, SendMessageOptions.DontRequireReceiver);
		// Moves the highlight to the enchant button near the bottom of the screen.
		ShowSelectBox(0, -576, 306, 100, gameObject, "Tutorial_ItemEnchant2__Click_ItemEnchantButton", false);
	}

	private void Tutorial_ItemEnchant2__Click_ItemEnchantButton()
	{
		P3GlobalDatas.scriptPanelItemEquipMgr.scriptUIItemEnchantMgr.SendMessage("OnClicked_ItemEnchant", tempItemForTutorial, SendMessageOptions.DontRequireReceiver);
		// The short delay lets the enchant confirmation dialog open before the next text is drawn
		// over it.
		Invoke("Tutorial_ItemEnchant2__Show_OptionMessage", 0.25f);
	}

	private void Tutorial_ItemEnchant2__Show_OptionMessage()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,Util.NSL("이번에는 왠지 좋은 느낌이예요. 한번 강화해볼까요?", "일본: 우와, 이번에는 왠지 좋은 느낌이에요. 다시 한번 강화를 시도해 볼까요? "));
		// This step and the later ones that follow a dialog use the OverSystemMsg calls, so the
		// text and highlight are placed with the system message on screen.
		scriptUITutorialTextBoxMgr.OverSystemMsg();
		ShowSelectBoxOverSystemMsg(0, -288, 200, 80, gameObject, "Tutorial_ItemEnchant2__Show_ItemEnchantOkButton", true);
	}

	private void Tutorial_ItemEnchant2__Show_ItemEnchantOkButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Highlights the confirm button of the dialog at (120, -394).
		ShowSelectBoxOverSystemMsg(120, -394, 210, 114, gameObject, "Tutorial_ItemEnchant2__Click_ItemEnchantOkButton", false);
	}

	private void Tutorial_ItemEnchant2__Click_ItemEnchantOkButton()
	{
		// The continuation is registered before the confirm message is sent. Nothing in this class
		// calls the continuation directly, so the tutorial resumes only through this registration.
		SetTutorialContinueInfo(gameObject, "Tutorial_ItemEnchant2__Continue_ItemEnchantComplete");
		P3GlobalDatas.scriptPanelItemEquipMgr.scriptUIItemEnchantMgr.SendMessage("OnClicked_ItemEnchantOK", tempItemForTutorial, SendMessageOptions.DontRequireReceiver);
	}

	private void Tutorial_ItemEnchant2__Continue_ItemEnchantComplete()
	{
		// The ItemEnchant2 flag is set only once the enchant has completed. The 2 second wait
		// comes before the added-option message is shown.
		P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.ItemEnchant2);
		Invoke("Tutorial_ItemEnchant2__Show_AddOptionResult", 2.0f);
	}

	private void Tutorial_ItemEnchant2__Show_AddOptionResult()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("새로운 옵션이 장비에 추가되었어요! 특정 강화 단계마다 새로운 옵션이 추가될 수 있어요.", "일본: 새로운 효과가 장비에 추가 되었습니다! 이런 식으로 운이 좋으면 좋은 일이 있으므로, 계속해서 강화해 나갑시다! "));
		scriptUITutorialTextBoxMgr.OverSystemMsg();
		ShowSelectBoxOverSystemMsg(0, -196, 280, 80, gameObject, "Tutorial_ItemEnchant2__Click_AddOptionResult", true);
	}

	private void Tutorial_ItemEnchant2__Click_AddOptionResult()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Highlights the completion dialog's close button after the option explanation is
		// dismissed.
		ShowSelectBoxOverSystemMsg(0, -300, 150, 100, gameObject, "Tutorial_ItemEnchant2__Click_ItemEnchantComplete", false);
	}

	private void Tutorial_ItemEnchant2__Click_ItemEnchantComplete()
	{
		// Refreshes the item equip panel, then moves on to the re-enchant tutorial after 0.25
		// seconds.
		P3GlobalDatas.scriptPanelItemEquipMgr.SendMessage("ProcItemEnchantComplete_Refresh", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_ItemEnchant2__Complete", 0.25f);
	}

	private void Tutorial_ItemEnchant2__Complete()
	{
		CheckAndShowTutorial(eTutorialType.ItemReEnchant);
	}

	private void Tutorial_ItemReEnchant()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("아이템에 추가된 옵션이 마음에 들지 않으면 여기서 옵션으로 바꿀 수 있어요.", "일본: 참고로, 추가 된 효과가 마음에 들지 않으면, 여기에서 다른 효과로 변경할 수 있어요. "));
		// Points at the re-enchant tab at (80, 272). Tapping anywhere in the box continues to the
		// transfer tutorial.
		ShowSelectBox(80, 272, 160, 80, gameObject, "Tutorial_ItemReEnchant__Complete", true);
	}

	private void Tutorial_ItemReEnchant__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		CheckAndShowTutorial(eTutorialType.ItemTransfer);
	}

	private void Tutorial_ItemTransfer()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("이 곳에서는 착용한 장비를 다른 영웅에게 전달할 수 있어요.", "일본: 여기에서는, 착용하고 있는 장비를 다른 HERO에 계승 시킬 수 있습니다. "));
		// Same box size as the re-enchant step, moved 167 units right to the transfer tab.
		ShowSelectBox(247, 272, 160, 80, gameObject, "Tutorial_ItemTransfer__Complete", true);
	}

	private void Tutorial_ItemTransfer__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Sends the room menu click to go back to the main room before the Reward3 tutorial
		// starts.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Room", SendMessageOptions.DontRequireReceiver);
		CheckAndShowTutorial(eTutorialType.Reward3);
	}

	private void Tutorial_Reward3()
	{
		// With a server, the continuation is registered and reward request 599 is sent; this
		// branch does not set the Reward3 flag itself. Without a server, the reward is granted
		// locally as a mailbox letter.
		if(P3GlobalDatas.bUseServer == true)
		{
			SetTutorialContinueInfo(gameObject, "Tutorial_Reward3__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(599);
		}
		else
		{
			P3Letter	tempLetter		= new P3Letter();
			// Post-increment gives this letter the current counter and advances it for the next
			// letter. For example, with iNextNewSN at 10 the letter gets 10 and the counter
			// becomes 11.
			tempLetter.iLetterSN		= P3GameMgr.Instance.iNextNewSN ++;
			tempLetter.iSendUserSN		= 0;
			tempLetter.strSendUserName	= Util.NSL("도우미 올리브", "");
			tempLetter.strMessage		= Util.NSL("튜토리얼 보상", "");
			tempLetter.letterAttachType	= eLetterAttachType.Gold;
			tempLetter.iLetterAttachType2	= 0;
			// 1500 gold attached; the letter is set to expire three days after creation.
			tempLetter.iLetterAttachValue	= 1500;
			tempLetter.dtDeleteTime		= DateTime.Now.AddDays(3);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(tempLetter);
			// Raises the new-letter count by one to match the single letter added.
			++P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount;

			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward3);
			// The local path calls the continuation directly, since no server reply will trigger
			// it.
			Tutorial_Reward3__Continue_Complete();
		}
	}

	private void Tutorial_Reward3__Continue_Complete()
	{
		// Letter data is refreshed before the completion message. Confirming the message runs
		// Tutorial_Reward3__Complete, which closes both the message and the tutorial.
		P3GlobalDatas.UpdateLetter();
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", ""), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", ""), gameObject, "Tutorial_Reward3__Complete");
	}

	private void Tutorial_Reward3__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		CloseTutorial();
	}
	private void Tutorial_HeroEnchant()
	{
		// Stays true only if every occupied slot from 1 to 4 has enchant level 5 or more. Empty
		// slots are skipped, so a party with no heroes in those slots also counts as fully
		// enchanted. Slot 0 is not checked.
		bool bAllEnchant		= true;
		for(int i=1; i<=4; ++i)
		{
			P3Character	tempCharacter	= P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i];
			if(tempCharacter != null)
			{
				// The loop stops at the first hero below 5. For example, levels 5, 5 and 3 clear
				// the flag at the third slot.
				if(tempCharacter.iEnchantLevel < 5)
				{
					bAllEnchant				= false;
					break;
				}
			}
		}
		if(bAllEnchant == true)
		{
			scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("와~ 영웅 강화도 벌써 다하셨네요? 기념으로 2성 영웅 강화석을 하나 드릴께요. 나중에 우편함을 확인해보세요.", "와아 ~! HERO의 강화, 벌써 마쳤네요? 그럼 기념으로 ★2 강화석을 하나 선물로 줄께요! "));
			// A fully enchanted party gets the stone-gift message, then Tutorial_HeroEnchant001,
			// which leads to the no-hero reward path.
			ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_HeroEnchant001", false);
		}
		else
		{
			scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("그럼 이번엔 영웅 강화를 알려줄께요. 강화하고 싶은 영웅을 골라보세요.", "일본: 그럼 HERO의 강화에 대해 설명할께요. 우선 강화 하고자 하는 HERO를 선택하십시오. "));
			Tutorial_HeroEnchant__Show_Heros();
		}
	}

	private void Tutorial_HeroEnchant001()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("나중에 메일 박스를 확인 해주세요!", ""));
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_HeroEnchant__NoHero", false);
	}

	private void Tutorial_HeroEnchant__Show_Heros()
	{
		// Closes the dialog first because this method is also the second callback of the confirm
		// dialog in Tutorial_HeroEnchant__Show_SelectHero. That second callback redraws the hero
		// choices.
		SystemMsgMgr.Instance.CloseMessage();
		// Stores the party index for the hero lookups in this and later steps.
		_iTempPartyIndex		= P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex;
		for(int i=1; i<=4; ++i)
		{
			P3Character	tempCharacter	= P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i];
			if(tempCharacter != null)
			{
				if(tempCharacter.iEnchantLevel < 5)
				{
					// One box is drawn for each hero below level 5, passing the slot number as an
					// extra leading argument. The callback name is built from the slot, so slot 3
					// maps to Tutorial_HeroEnchant__Click_Hero3.
					ShowSelectBox(i, 0, 0, 128, 240, gameObject, string.Format("Tutorial_HeroEnchant__Click_Hero{0}", i), false);
					_scriptTempUIMainRoomHeroMgr	= P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[i];
					// Called straight after each ShowSelectBox to move that box onto the hero
					// card's world position, raised by 0.2 on y.
					SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f);
				}
			}
		}
	}

	private void Tutorial_HeroEnchant__Click_Hero1()
	{
		// Each of the four click handlers stores its slot number, then shares the confirm step.
		_iTempPartySlotIndex	= 1;
		Tutorial_HeroEnchant__Show_SelectHero();
	}

	private void Tutorial_HeroEnchant__Click_Hero2()
	{
		_iTempPartySlotIndex	= 2;
		Tutorial_HeroEnchant__Show_SelectHero();
	}

	private void Tutorial_HeroEnchant__Click_Hero3()
	{
		_iTempPartySlotIndex	= 3;
		Tutorial_HeroEnchant__Show_SelectHero();
	}

	private void Tutorial_HeroEnchant__Click_Hero4()
	{
		_iTempPartySlotIndex	= 4;
		Tutorial_HeroEnchant__Show_SelectHero();
	}

	private void Tutorial_HeroEnchant__Show_SelectHero()
	{
		HideSelectBox();
		// Asks the player to confirm the free enchant for the chosen hero. Confirming runs
		// Tutorial_HeroEnchant__Click_SelectHeroOK; the second callback goes back to hero
		// selection.
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("영웅 강화 튜토리얼", ""), string.Format(Util.NSL("이번 튜토리얼을 통해 {0} 영웅을 무료로 1단계 강화할 수 있습니다.\n\n이대로 진행하시겠습니까?", ""), P3String.GetCharacterFullName(P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[_iTempPartySlotIndex])), gameObject, "Tutorial_HeroEnchant__Click_SelectHeroOK", "Tutorial_HeroEnchant__Show_Heros");
	}

	private void Tutorial_HeroEnchant__Click_SelectHeroOK()
	{
		SystemMsgMgr.Instance.CloseMessage();
		scriptUITutorialTextBoxMgr.Close();
		// The chosen character is kept so later steps can read its grade for the stone row and
		// button.
		_tempCharacterForHeroEnchant	= P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[_iTempPartySlotIndex];
		P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_HeroEnchant__Show_HeroEnchantTabButton", 0.5f);
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantTabButton()
	{
		ShowSelectBox(0, 48, 120, 88, gameObject, "Tutorial_HeroEnchant__Click_HeroEnchantTabButton", false);
	}

	private void Tutorial_HeroEnchant__Click_HeroEnchantTabButton()
	{
		P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_TabButton_HeroEnchant", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_HeroEnchant__Show_HeroEnchantExplain", 0.25f);
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantExplain()
	{
		// The 5 in the text matches the level threshold used to find heroes that can still be
		// enchanted.
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, string.Format(Util.NSL("영웅은 총 {0}회까지 강화할 수 있고, 강화단계마다 능력치가 증가해요.", "일본: HERO는 강화 할 때마다 능력치가 증가합니\u200B\u200B다. 강화 횟수도 정해져 있어요. "), 5));
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_HeroEnchant__Show_HeroEnchantExplain1", false);
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantExplain1()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("재료로는 영웅과 등급이 같은 강화석이 필요해요. 강화 실패는 없답니다.", "일본: 강화에는 HERO와 같은 레벨의 강화석이 필요합니다. 또한 강화가 실패 하는 경우는 없어요. "));
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_HeroEnchant__Show_HeroEnchantExplain2", false);
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantExplain2()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("지금 같은 등급 강화석이 필요하지 않게 했으니 한번 강화해 보세요.", "일본: 그럼 지금 가지고 있는 HERO에 맞춘 강화석을 준비 했으니, 우선 한번 해 보죠! "));
		ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_HeroEnchant__Show_HeroEnchantStone", false);
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantStone()
	{
		scriptUITutorialTextBoxMgr.Close();
		// Rows are 72 units apart, starting at y = -100 for grade 1. For example, grade 3 gives
		// -100 - 2 * 72 = -244.
		ShowSelectBox(0, -100 - ((int)_tempCharacterForHeroEnchant.tiCharacter.grade - 1) * 72, 536, 70, gameObject, "Tutorial_HeroEnchant__Click_HeroEnchantStone", false);
	}

	private void Tutorial_HeroEnchant__Click_HeroEnchantStone()
	{
		// The button array is indexed by the grade value itself, while the box position above uses
		// grade - 1. Grade 2, for example, uses element 2 and a row at -172.
		UIEnchantStoneButtonMgr		scriptUIEnchantStoneButtonMgr	= P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEnchantMgr.aScriptEnchantStoneButtonMgr[(int)_tempCharacterForHeroEnchant.tiCharacter.grade];
		scriptUIEnchantStoneButtonMgr.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		// Goes to the next explanation without a delay, right after the stone tap is sent.
		Tutorial_HeroEnchant__Show_HeroEnchantLevel();
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantLevel()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("강화 성공으로 올라갈 강화 등급은 이곳에 표시되고 ...", "일본: 강화 후 HERO의 레어도는 여기에 나타나 ... "));
		// The last argument is true in the explain steps and false in the steps that lead to a
		// simulated tap.
		ShowSelectBox(178, 224, 90, 90, gameObject, "Tutorial_HeroEnchant__Show_HeroStat", true);
	}

	private void Tutorial_HeroEnchant__Show_HeroStat()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("상승할 영웅 능력치들은 이 곳에 표시되요.", "일본: 강화에 의해 상승하는 능력치는 여기에 표시됩니다. "));
		ShowSelectBox(0, 148, 380, 60, gameObject, "Tutorial_HeroEnchant__Show_HeroEnchantButton", true);
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(0, -564, 300, 96, gameObject, "Tutorial_HeroEnchant__Click_HeroEnchantButton", false);
	}

	private void Tutorial_HeroEnchant__Click_HeroEnchantButton()
	{
		// Opens the enchant confirmation; after 0.25 seconds its OK button is highlighted over the
		// dialog.
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEnchantMgr.SendMessage("OnClicked_Ok", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_HeroEnchant__Show_HeroEnchantOKButton", 0.25f);
	}

	private void Tutorial_HeroEnchant__Show_HeroEnchantOKButton()
	{
		ShowSelectBoxOverSystemMsg(100, -150, 160, 96, gameObject, "Tutorial_HeroEnchant__Click_HeroEnchantOKButton", false);
	}

	private void Tutorial_HeroEnchant__Click_HeroEnchantOKButton()
	{
		// The continuation is registered before the OK message is sent, as in the item enchant
		// tutorial, so completion resumes at Tutorial_HeroEnchant__Continue_HeroEnchantComplete.
		SetTutorialContinueInfo(gameObject, "Tutorial_HeroEnchant__Continue_HeroEnchantComplete");
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEnchantMgr.SendMessage("OnClicked_HeroEnchantOk", SendMessageOptions.DontRequireReceiver);
	}

	private void Tutorial_HeroEnchant__Continue_HeroEnchantComplete()
	{
		// Marks the hero-enchant tutorial as done, then highlights the panel's back button.
		P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.HeroEnchant);
		Invoke("Tutorial_HeroEnchant__Show_BackButton", 0.25f);
	}

	private void Tutorial_HeroEnchant__Show_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_HeroEnchant__Click_BackButton", false);
	}

	private void Tutorial_HeroEnchant__Click_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
		// The hero panel is closed first; the Reward4 tutorial starts 0.5 seconds later.
		Invoke("Tutorial_HeroEnchant__Return_MainScene", 0.5f);
	}

	private void Tutorial_HeroEnchant__Return_MainScene()
	{
		CheckAndShowTutorial(eTutorialType.Reward4);
	}

	private void Tutorial_HeroEnchant__NoHero()
	{
		scriptUITutorialTextBoxMgr.Close();

		// With a server, reward request 701 is sent and the continuation is registered. Without a
		// server, a letter with one hero enchant stone is built locally.
		if(P3GlobalDatas.bUseServer == true)
		{
			_networkMgr.controller.ReqTutorialReward(701);
			SetTutorialContinueInfo(gameObject, "Tutorial_HeroEnchant__NoHero_Complete");
		}
		else
		{
			P3Letter	tempLetter		= new P3Letter();
			tempLetter.iLetterSN		= P3GameMgr.Instance.iNextNewSN ++;
			tempLetter.iSendUserSN		= 0;
			tempLetter.strSendUserName	= Util.NSL("도우미 올리브", "");
			tempLetter.strMessage		= Util.NSL("튜토리얼4 보상", "");
			tempLetter.letterAttachType	= eLetterAttachType.HeroEnchantStone;
			// The attachment subtype is passed through as it stands.
			tempLetter.iLetterAttachType2	= 101;
			tempLetter.iLetterAttachValue	= 1;
			tempLetter.dtDeleteTime		= DateTime.Now.AddDays(3);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(tempLetter);
			++P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount;
			Tutorial_HeroEnchant__NoHero_Complete();
		}
	}

	private void Tutorial_HeroEnchant__NoHero_Complete()
	{
		CheckAndShowTutorial(eTutorialType.Reward4);
	}

	private void Tutorial_Reward4()
	{
		// Follows the same steps as Tutorial_Reward3, with request 799, the Reward4 flag and its
		// own continuation.
		if(P3GlobalDatas.bUseServer == true)
		{
			SetTutorialContinueInfo(gameObject, "Tutorial_Reward4__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(799);
		}
		else
		{
			P3Letter	tempLetter		= new P3Letter();
			tempLetter.iLetterSN		= P3GameMgr.Instance.iNextNewSN ++;
			tempLetter.iSendUserSN		= 0;
			tempLetter.strSendUserName	= Util.NSL("도우미 올리브", "");
			tempLetter.strMessage		= Util.NSL("튜토리얼 보상", "");
			tempLetter.letterAttachType	= eLetterAttachType.Gold;
			tempLetter.iLetterAttachType2	= 0;
			tempLetter.iLetterAttachValue	= 1500;
			tempLetter.dtDeleteTime		= DateTime.Now.AddDays(3);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(tempLetter);
			++P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount;

			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward4);
			Tutorial_Reward4__Continue_Complete();
		}
	}

	private void Tutorial_Reward4__Continue_Complete()
	{
		// Letter data is refreshed before the completion message; confirming it closes the message
		// and the tutorial.
		P3GlobalDatas.UpdateLetter();
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", ""), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", ""), gameObject, "Tutorial_Reward4__Complete");
	}

	private void Tutorial_Reward4__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		CloseTutorial();
	}

	/// <summary>
	/// Picks the hero whose first skill gets the free enchant. It needs SP above zero and looks at
	/// slots 1 to 4. A hero qualifies if its skill 1 enchant level is below its own level.
	/// </summary>
	private void Tutorial__SelectCharacterForSkill()
	{
		_tempCharacterForSkill	= null;
		if(P3GameMgr.Instance.iSP <= 0)
		{
			_tempCharacterForSkill	= null;
			return;
		}

		for(int i=1; i<=4; ++i)
		{
			P3Character	tempCharacter	= P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[i];
			bool		bSelect			= false;
			if(tempCharacter != null && tempCharacter.aSkill[1].iEnchantLevel < tempCharacter.iLevel)
			{
				// The best candidate is the one with the highest grade, and ties are broken by
				// higher level. Because the comparisons are strict, the earlier slot wins when
				// grade and level are equal.
				if(_tempCharacterForSkill == null)
				{
					bSelect		= true;
				}
				else if((int)tempCharacter.tiCharacter.grade > (int)_tempCharacterForSkill.tiCharacter.grade)
				{
					// For example, slot 1 (grade 2, level 10), slot 2 (grade 3, level 5) and slot
					// 3 (grade 3, level 8) end on slot 3.
					bSelect		= true;
				}
				else if((int)tempCharacter.tiCharacter.grade == (int)_tempCharacterForSkill.tiCharacter.grade && tempCharacter.iLevel > _tempCharacterForSkill.iLevel)
				{
					bSelect		= true;
				}

				if(bSelect == true)
				{
					_tempCharacterForSkill	= tempCharacter;
					// The party and slot indices are updated together with the character, so the
					// later room lookups find the same hero.
					_iTempPartyIndex		= P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex;
					_iTempPartySlotIndex	= i;
				}
			}

			// This check is inside the loop, so the message is logged once for each slot examined
			// before any hero has been picked.
			if(_tempCharacterForSkill == null)
			{
				Debug.Log("Tutorial__SelectCharacterForSkill : No hero for skill enchant");
			}
		}
	}

	private void Tutorial_SkillEnchant()
	{
		Tutorial__SelectCharacterForSkill();
		if(_tempCharacterForSkill == null)
		{
			scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("영웅의 스킬 강화는 이미 해보셨네요? 유저 레벨업 기념으로 2성 영웅 소환서를 하나 드릴께요. 나중에 우편함을 확인해보세요.", "HERO 스킬 강화는, 해 보셨나요? 플레이어의 레벨업 기념으로 ★2의 HERO 소환서를 하나 선물할께요. 나중에 메일박스를 확인해 보세요. "));
			ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_SkillEnchant__NoHero", false);
		}
		else
		{
			scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("그럼 이번엔 영웅의 스킬을 더 강하게 만들어볼까요?\n영웅을 선택해보세요.", "일본: 그럼 이번에는 HERO의 스킬을 더 강하게 해봐요. 우선 스킬을 강화 하고자 하는 HERO를 선택하십시오. "));
			// The box is drawn at a fixed size and then moved onto the chosen hero card, raised by
			// 0.2 on y.
			ShowSelectBox(0, 0, 146, 240, gameObject, "Tutorial_SkillEnchant__Click_Hero", false);
			_scriptTempUIMainRoomHeroMgr	= P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex];
			SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f);
		}
	}

	private void Tutorial_SkillEnchant__Click_Hero()
	{
		scriptUITutorialTextBoxMgr.Close();
		P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_SkillEnchant__Show_SkillSlot", 0.5f);
	}

	private void Tutorial_SkillEnchant__Show_SkillSlot()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("첫 번째 스킬을 무료로 강화해줄께요. 스킬 아이콘을 터치하세요.", "일본: 최초의 스킬을 무료로 강화해 줄께요! 스킬 아이콘을 터치하세요. "));
		// The same skill icon region is highlighted twice. First it appears with the text as an
		// explain step, then without text in a step that leads to the tap.
		ShowSelectBox(-121, -376, 130, 130, gameObject, "Tutorial_SkillEnchant__Show_SkillSlot2", true);
	}

	private void Tutorial_SkillEnchant__Show_SkillSlot2()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(-121, -376, 130, 130, gameObject, "Tutorial_SkillEnchant__Click_SkillSlot", false);
	}

	private void Tutorial_SkillEnchant__Click_SkillSlot()
	{
		// Passes skill 1, the same skill that the selection checked against the hero's level.
		P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_SkillSlot", _tempCharacterForSkill.aSkill[1], SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_SkillEnchant__Show_SkillEnchantTabButton", 1.0f);
	}

	private void Tutorial_SkillEnchant__Show_SkillEnchantTabButton()
	{
		ShowSelectBox(-110, 20, 190, 84, gameObject, "Tutorial_SkillEnchant__Click_SkillEnchantTabButton", false);
	}

	private void Tutorial_SkillEnchant__Click_SkillEnchantTabButton()
	{
		// Opens tab 1 of the skill panel; the next step runs 0.5 seconds later.
		P3GlobalDatas.scriptPanelSkillMgr.SendMessage("OnClicked_TabButton_1", SendMessageOptions.DontRequireReceiver);
		Invoke("Tutorial_SkillEnchant__Show_SkillEnchant1", 0.5f);
	}
}
