/*
 * Room, party, skill and assist tests on the main scene. Most go through InRoom, which starts the
 * game and waits until the room shows a named hero in slot 1, the scene has finished starting and
 * input is accepted. RoomHero reads a slot's hero card from the room panel, ListRow scans a scroll
 * list for the row whose part shows a given text or sprite, and AccountHero finds the stored hero
 * of a job index in the account. Each test acts through handler calls or clicks on scene paths and
 * checks both the room's labels and the account's records.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class SkillPartyTests
	{
		/// <summary>From the start (Frames.FromStart) to the main scene's room, its party shown.</summary>
		static void InRoom(string folder, Action job)
		{
			FromStart(folder, () =>
			{
				// No time is passed to Pump here; the room counts as ready once slot 1's name
				// label has text, bStartComplete is set and PanelBorderMgr accepts input.
				Assert.True(Pump(() => RoomHero(1) != null && RoomHero(1).labelName.text != "" && P3GlobalDatas.scriptMainSceneMgr.bStartComplete && PanelBorderMgr.Instance.IsInputAble()));
				job();
			});
		}

		static UIMainRoomHeroMgr RoomHero(int slot)
		{
			PanelMainRoomMgr room = P3GlobalDatas.scriptPanelMainRoomMgr;
			// Returns null while the room panel is missing or inactive in the hierarchy, so
			// callers can keep polling it through a logout and the next login; only the party list
			// at index 1 is read.
			return room == null || !room.gameObject.activeInHierarchy ? null : room.aScriptUIMainPartyListObjMgr[1].aScriptUIMainRoomHeroMgrs[slot];
		}

		/// <summary>The path of the first list row whose part at that sub-path shows that text (a label's or a sprite's), or null.</summary>
		static string ListRow(string list, string part, string text)
		{
			// Rows are named "item index:N" and probed from 0 upward; the scan stops at the first
			// index with no object.
			for (int i = 0; Commands.Find(list + "/item index:" + i) != null; i++)
			{
				GameObject go = Commands.Find(list + "/item index:" + i + "/" + part);
				// A part with a UILabel is compared by its label's text, otherwise by the sprite
				// name of its first UISprite.
				if (go != null && (go.GetComponents<UILabel>().Length > 0 ? go.GetComponents<UILabel>()[0].text : go.GetComponents<UISprite>()[0].spriteName) == text)
					return list + "/item index:" + i;
			}
			return null;
		}

		/// <summary>The account's hero of that kind (the first).</summary>
		static System.Collections.Generic.Dictionary<string, object> AccountHero(int kind)
		{
			// List.Find gives the first matching hero or null when none has that job index, which
			// the learning test uses to see that the material hero is gone.
			return GameServerHost.Account.Heroes.Find(hero => Convert.ToInt32(hero["job_index"]) == kind);
		}

		[Fact]
		public void RoomFormationIsSavedWithTheServerAndLoadedAtTheNextLogin()
		{
			InRoom("formation", () =>
			{
				// One click on slot 2's formation button must store ePartyFormation.Front for
				// party 1, slot 2 in the account, and Pump polls until it does.
				Assert.Equal("공격s", RoomHero(2).labelFormation.text);
				Commands.Call("MainSceneMgr/aGoPanels[1]/scriptUIScrollPanel/goPartyListGrid/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[2]", "OnClicked_Formation", new string[0]);
				Assert.True(Pump(() => Convert.ToInt32(GameServerHost.Account.Party(1)[2]["ePartyFormation"]) == (int)dralelor.ePartyFormation.Front));

				// Logging out returns to the LoginScene, so the labels read after the next login
				// come from the account: slot 2 shows the changed formation and slot 1 keeps its
				// own.
				Commands.Call("_P3GlobalEventMgr", "ProcLogout", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "LoginScene"));
				Assert.True(Pump(() => RoomHero(2) != null && RoomHero(2).labelName.text != ""));
				Assert.Equal("방어s", RoomHero(2).labelFormation.text);
				Assert.Equal("공격s", RoomHero(1).labelFormation.text);
			});
		}

		[Fact]
		public void SkillPanelEnchantsTheSkillOfARoomHeroAndThenAsksForTheHeroLevel()
		{
			InRoom("skillenchant", () =>
			{
				Commands.Click("MainSceneMgr/aGoPanels[1]/scriptUIScrollPanel/goPartyListGrid/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[4]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelMainHeroMgr != null));
				Commands.Click("MainSceneMgr/aGoPanels[5]/aUISkillIconMgr[1]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelSkillMgr != null));
				Commands.Call("MainSceneMgr/aGoPanels[11]", "OnClicked_TabButton_1", new string[0]);
				Commands.Call("MainSceneMgr/aGoPanels[11]/scriptUISkillEnchantMgr", "OnClicked_SkillEnchant", new string[0]);
				PanelSkillMgr panel = P3GlobalDatas.scriptPanelSkillMgr;
				Assert.True(Pump(() => panel.scriptUISkillCardMgr.scriptUISkillIconMgr.labelSkillEnchantLevel.text == "+1"));
				// The account holds each skill as a nested dictionary under "skill1"; its
				// enchant_level must be 1 after the first enchant.
				Assert.Equal(1, Convert.ToInt32(((System.Collections.Generic.Dictionary<string, object>)AccountHero(6)["skill1"])["enchant_level"]));

				// The hero's level (1) caps the skill's enchant level.
				Commands.Call("MainSceneMgr/aGoPanels[11]/scriptUISkillEnchantMgr", "OnClicked_SkillEnchant", new string[0]);
				Assert.Equal("스킬을 강화하기 위한 영웅레벨이 부족합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			});
		}

		[Fact]
		public void SkillAtTheLastEnchantLevelOfTheTableCannotBeEnchantedFurther()
		{
			FromStart("skillenchantlast", () =>
			{
				// This test does not use InRoom and waits for slot 4 directly, because the account
				// change below must be made before the start; it then takes the same path to the
				// enchant tab.
				Assert.True(Pump(() => RoomHero(4) != null && RoomHero(4).labelName.text != "" && P3GlobalDatas.scriptMainSceneMgr.bStartComplete && PanelBorderMgr.Instance.IsInputAble()));
				Commands.Click("MainSceneMgr/aGoPanels[1]/scriptUIScrollPanel/goPartyListGrid/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[4]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelMainHeroMgr != null));
				Commands.Click("MainSceneMgr/aGoPanels[5]/aUISkillIconMgr[1]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelSkillMgr != null));
				Commands.Call("MainSceneMgr/aGoPanels[11]", "OnClicked_TabButton_1", new string[0]);
				Commands.Call("MainSceneMgr/aGoPanels[11]/scriptUISkillEnchantMgr", "OnClicked_SkillEnchant", new string[0]);
				Assert.Equal("더 이상 강화할 수 없는 스킬입니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			}, account =>
			{
				// The hero (level 5) is above its skill's last enchant level in the table (3).
				System.Collections.Generic.Dictionary<string, object> hero = account.Heroes.Find(row => Convert.ToInt32(row["job_index"]) == 6);
				// Runs on the account before the game starts: job index 6 is the hero whose skill1
				// the enchant tests reach through room slot 4.
				hero["job_level"] = 5;
				((System.Collections.Generic.Dictionary<string, object>)hero["skill1"])["enchant_level"] = 3;
			});
		}

		[Fact]
		public void UserSkillTakesAPointUntilNoneIsLeftAndTheResetGivesItBackForGold()
		{
			InRoom("userskill", () =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_UserSkill", new string[0]);
				string icons = "MainSceneMgr/aGoPanels[12]/goUIUserSkillFloor01/aUserSkillIconMgr";
				Commands.Click(icons + "[1]");
				Commands.Click("MainSceneMgr/aGoPanels[12]/userSkillMessageMgr/btnModeBuy_Ok");
				// After one purchase the first icon shows 1/3, the point label 0/1, and the
				// account's user_skill_1011 holds 1.
				Assert.True(Pump(() => Label(icons + "[1]/labelUserSkillLevel") == "1/3"));
				Assert.Equal("0/1", Label("MainSceneMgr/aGoPanels[12]/labelUserSkillPoint"));
				Assert.Equal(1L, Convert.ToInt64(GameServerHost.Account.Get("user_skill_1011")));

				// The only point of level 1 is spent.
				Commands.Click(icons + "[2]");
				// The second icon is refused at once, with the shortage text in the panel's own
				// message box.
				Assert.Equal("[c][ff0000]유저 스킬 포인트가 부족합니다.[-][/c]", Label("MainSceneMgr/aGoPanels[12]/userSkillMessageMgr/labelMessage"));

				// The reset takes both the reset call and its confirmation; afterwards the icon is
				// back to 0/3, the point is 1/1 and gold stands at 9000.
				Commands.Call("MainSceneMgr/aGoPanels[12]", "OnClicked_Reset", new string[0]);
				Commands.Call("MainSceneMgr/aGoPanels[12]", "OnClicked_ResetOK", new string[0]);
				Assert.True(Pump(() => Label(icons + "[1]/labelUserSkillLevel") == "0/3"));
				Assert.Equal("1/1", Label("MainSceneMgr/aGoPanels[12]/labelUserSkillPoint"));
				Assert.Equal(9000, (int)P3GameMgr.Instance.iGold);
			});
		}

		[Fact]
		public void RoomSlotTakesTheHeroChosenInTheHeroListAndBattleReadyKeepsTheLeader()
		{
			InRoom("slot", () =>
			{
				Assert.Equal("리안", RoomHero(4).labelName.text);
				Commands.Call("MainSceneMgr/aGoPanels[1]", "OnClicked_PartySlot4", new string[0]);
				// The hero list opens behind a tween, so input and the row with the wanted name
				// are both awaited before that row's button is called.
				Assert.True(Pump(() => PanelBorderMgr.Instance.IsInputAble() && ListRow("MainSceneMgr/aGoPanels[6]/scriptScrollView", "labelName", "세나") != null));
				Commands.Call(ListRow("MainSceneMgr/aGoPanels[6]/scriptScrollView", "labelName", "세나"), "OnClicked_Button", new string[0]);
				Assert.True(Pump(() => RoomHero(4) != null && RoomHero(4).labelName.text == "세나"));
				// Party 1, slot 4 in the account must now hold the serial number of the job index
				// 7 hero.
				Assert.Equal(AccountHero(7)["sn"], GameServerHost.Account.Party(1)[4]["sn"]);

				// The first member of the first party can only be replaced.
				Commands.Call("MainSceneMgr", "OnClicked_SubMenuButton_BattleReady", new string[0]);
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelBattleReadyMgr != null));
				// Removing hero 1 from the battle-ready party is refused, and the system message
				// begins with the checked text.
				Commands.Call("MainSceneMgr/aGoPanels[4]", "OnClicked_RemoveHero1", new string[0]);
				Assert.StartsWith("1번 파티의 첫번째 슬롯 멤버는", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			});
		}

		[Fact]
		public void FriendsHeroChosenInTheAssistListJoinsTheBattleReadyParty()
		{
			InRoom("assist", () =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_SubMenuButton_BattleReady", new string[0]);
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelBattleReadyMgr != null && PanelBorderMgr.Instance.IsInputAble()));
				// The assist button shows this label before a friend's hero is chosen and the
				// remove label after.
				Assert.Equal("용병s", Label("MainSceneMgr/aGoPanels[4]/buttonAssistRemove"));
				Commands.Call("MainSceneMgr/aGoPanels[4]", "OnClicked_Assist", new string[0]);
				string row = "MainSceneMgr/aGoPanels[19]/scriptScrollView/item index:1";
				// Row 1 of the assist list is awaited by its user name, then two more seconds run
				// before its hero name is read.
				Assert.True(Pump(() => Label(row + "/labelUserName") == "Aria"));
				Engine.RunFor(2);
				Assert.Equal("모리아", Label(row + "/labelHeroName"));
				Commands.Call(row, "OnClicked_Button", new string[0]);
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[4]/buttonAssistRemove") == "제거"));
				Assert.Equal("Aria", P3GlobalDatas.currAssist.strUserName);
				// The assist card's face is checked by the sprite name of the first UISprite on
				// that object.
				Assert.Equal("Icon_Face002", Commands.Find("MainSceneMgr/aGoPanels[4]/scriptAssistHeroCard/spriteFace").GetComponents<UISprite>()[0].spriteName);
			});
		}

		[Fact]
		public void SkillLearnsTheOtherEffectOfAMaterialHeroAfterAskingForTheMaterial()
		{
			InRoom("skilllearn", () =>
			{
				Commands.Click("MainSceneMgr/aGoPanels[1]/scriptUIScrollPanel/goPartyListGrid/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[4]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelMainHeroMgr != null));
				Commands.Click("MainSceneMgr/aGoPanels[5]/aUISkillIconMgr[1]");
				Assert.True(Pump(() => P3GlobalDatas.scriptPanelSkillMgr != null));
				Commands.Call("MainSceneMgr/aGoPanels[11]", "OnClicked_TabButton_3", new string[0]);
				string learn = "MainSceneMgr/aGoPanels[11]/scriptUISkillLearnMgr";
				Commands.Call(learn, "OnClicked_SkillLearn", new string[0]);
				Assert.Equal("재료 영웅을 선택하세요.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				// The message asking for a material is closed before the learn list's rows are
				// used.
				Commands.Call("SystemMsgMgr", "CloseMessage", new string[0]);

				// The material (세나, in no party) offers its second skill, of another effect.
				string material = ListRow(learn + "/scriptScrollView", "scriptUIHeroCard01Mgr/spriteFace", "Icon_Face007");
				Assert.NotNull(material);
				// Clicking the row's second mini skill card selects it, and the info label then
				// shows one of one materials chosen.
				Commands.Click(material + "/aScriptSkillCardMiniMgr[2]");
				Assert.Equal("재료 선택s : 1/1", Label(learn + "/labelMaterialSelectInfo"));
				Commands.Call(learn, "OnClicked_SkillLearn", new string[0]);
				Commands.Call(learn, "OnClicked_SkillLearnOk", new string[0]);
				PanelSkillMgr panel = P3GlobalDatas.scriptPanelSkillMgr;
				Assert.True(Pump(() => panel.scriptUISkillCardMgr.scriptUISkillIconMgr.spriteLearnSkillEffectIcon.spriteName == "Icon_SkillEffectType002"));
				// Hero 6's skill1 now stores learn_skill_index 4, and AccountHero(7) is null
				// because the learning used up the material hero.
				Assert.Equal(4, Convert.ToInt32(((System.Collections.Generic.Dictionary<string, object>)AccountHero(6)["skill1"])["learn_skill_index"]));
				Assert.Null(AccountHero(7));
			});
		}

		[Fact]
		public void RoomAndPartyBarChooseTheNextParty()
		{
			InRoom("nextparty", () =>
			{
				// The room starts on party 1; Next moves it to 2, and the second marker in
				// aGoPartyIndex takes the thumb sprite.
				Assert.Equal(1, P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex);
				Commands.Call("MainSceneMgr/aGoPanels[1]", "OnClicked_Next", new string[0]);
				Assert.True(Pump(() => P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex == 2));
				Assert.Equal("UI_SliderThumb01", Commands.Find("MainSceneMgr/aGoPanels[1]/aGoPartyIndex[2]").GetComponents<UISprite>()[0].spriteName);

				Commands.Call("MainSceneMgr/aGoPanels[1]", "OnClicked_Prev", new string[0]);
				Assert.True(Pump(() => P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex == 1));
				// The party bar above starts on the current party and takes the next one as well.
				Commands.Call("UIPartyMgr", "OnClicked_Next", new string[0]);
				Assert.True(Pump(() => P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex == 2));
				// The party bar's own second marker switches to its selected sprite.
				Assert.Equal("UI_PartyIndex02_01", Commands.Find("UIPartyMgr/aGoPartyIndex[2]").GetComponents<UISprite>()[0].spriteName);
			});
		}
	}
}
