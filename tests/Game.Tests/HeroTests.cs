/*
 * Exercises the hero jobs on a returning player whose account starts at 10,000 gold. Each test
 * opens the hero list through Run and picks a hero card with Card by a condition on its character,
 * which opens the detail panel. It then presses the job's handler and confirms the dialogs. Pump
 * then waits until the client's hero dictionary or a hero field changes, which marks the server's
 * answer. The final checks compare labels with P3GameMgr's state and with the server account's
 * hero rows. The client and the server must agree after each job.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	/// <summary>The hero jobs, from the main scene's hero list, through the game's own panels and the server stand-in.</summary>
	public class HeroTests
	{
		/// <summary>
		/// The trailing slash lets card names be appended; Cards trims it to find the list object
		/// itself.
		/// </summary>
		const string List = "MainSceneMgr/aGoPanels[7]/aScriptScrollView[1]/";
		const string Detail = "MainSceneMgr/aGoPanels[5]";

		/// <summary>Frames for a while of the game's time, for the panels' moves and the loopback answers.</summary>
		static void Wait(double seconds)
		{
			Pump(() => false, seconds);
		}

		/// <summary>The list's card of the first hero listed that the condition picks.</summary>
		static string Card(Func<P3Character, bool> pick)
		{
			// Path of the first card, in list order, whose character passes pick. First throws
			// when no card matches, which fails the test.
			return List + Cards().First(card => pick(card.GetCharacter())).name;
		}

		static UIHeroCard01Mgr[] Cards()
		{
			// Takes the first UIScrollViewInfinite on the list object. Each of its items has a
			// goTarget carrying the hero card whose character is read.
			UIScrollViewInfinite list = Commands.Find(List.TrimEnd('/')).GetComponents<UIScrollViewInfinite>()[0];
			return list.GetObjList().Select(item => item.goTarget.GetComponents<UIHeroCard01Mgr>()[0]).ToArray();
		}

		static P3Character[] Listed()
		{
			return Cards().Select(card => card.GetCharacter()).ToArray();
		}

		/// <summary>From the start (Frames.FromStart), the hero list opened.</summary>
		static void Run(Action job)
		{
			// Every test uses the folder "hero". InHost deletes it before the run if it exists, so
			// a test does not read saved data left by another.
			FromStart("hero", () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "HeroAndBag" });
				// Two game seconds let the list fill before the job looks for cards.
				Wait(2);
				job();
			});
		}

		[Fact]
		public void HeroListShowsTheAccountsHeroesAndTheDetailTheChosenOnesStats()
		{
			Run(() =>
			{
				int heroes = GameServerHost.Account.Heroes.Count;
				Assert.Equal(heroes.ToString(), Label("MainSceneMgr/aGoPanels[7]/labelCount1"));
				long[] listed = Listed().Select(hero => hero.iSN).ToArray();
				Assert.NotEmpty(listed);
				// Every listed serial must be one of the server account's heroes. The check still
				// passes when fewer cards are listed than the account holds.
				Assert.Subset(GameServerHost.Account.Heroes.Select(row => Convert.ToInt64(row["sn"])).ToHashSet(), listed.ToHashSet());

				// Clicking the first card selects its hero and opens the detail panel, whose name,
				// level and HP are compared with the selected character.
				Commands.Click(List + "item index:0");
				Wait(2);
				P3Character hero = P3GlobalDatas.currSelectedCharacter;
				Assert.Equal(hero.tiCharacter.NSL_name(), Label(Detail + "/scriptHeroInfoMgr/labelHeroName"));
				Assert.Equal("[b]1[-]", Label(Detail + "/scriptHeroInfoMgr/labelHeroLevel"));
				// The HP stat label shows the HP combat stat cut to an int.
				Assert.Equal(((int)hero.arrCombatStats[(int)eCombatStatType.HP]).ToString(), Label(Detail + "/scriptHeroInfoMgr/aLabelStats[1]"));
			});
		}

		[Fact]
		public void LevelUpUsesTheChosenHeroesAndShowsTheNewLevelAndGold()
		{
			Run(() =>
			{
				// A grade-2 hero is the one raised; its serial and the hero count are kept to
				// check the server afterwards.
				Commands.Click(Card(hero => (int)hero.tiCharacter.grade == 2));
				Wait(2);
				long sn = P3GlobalDatas.currSelectedCharacter.iSN;
				int heroes = GameServerHost.Account.Heroes.Count;
				Commands.Call(Detail, "OnClicked_TabButton_HeroExpCompose", new string[0]);
				Wait(2);
				// The first two cards of the composition list are the materials. The gold label on
				// the button then holds the cost, read with thousands separators, so "1,000" gives
				// 1000.
				Commands.Click(Detail + "/scriptHeroExpComposeMgr/scriptScrollView/item index:0");
				Commands.Click(Detail + "/scriptHeroExpComposeMgr/scriptScrollView/item index:1");
				int cost = int.Parse(Label(Detail + "/scriptHeroExpComposeMgr/labelButtonGold"), System.Globalization.NumberStyles.AllowThousands);
				Commands.Call(Detail + "/scriptHeroExpComposeMgr", "OnClicked_Ok", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				// The two materials leaving the client's dictionary mark the answer. The effect
				// panel is then clicked to end it before the new level is read.
				Assert.True(Pump(() => P3GameMgr.Instance.dicCharacters.Count == heroes - 2));
				Commands.Click(Detail + "/scriptHeroExpComposeMgr/scriptMainHeroExpComposeEffectMgr");
				Wait(1);

				Assert.Equal("[b]2[-]", Label(Detail + "/scriptHeroInfoMgr/labelHeroLevel"));
				Assert.Equal("2레벨이 되었습니다.", Label("SystemMsgMgr/prefSystemMessageHeroLevelUp(Clone)/labelMessage"));
				// Gold is the starting 10,000 less the parsed cost, formatted with separators as
				// the top bar shows it; a cost of 1,000 would give "9,000".
				Assert.Equal((10000 - cost).ToString("N0"), Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal(heroes - 2, P3GameMgr.Instance.dicCharacters.Count);
				Assert.Equal(heroes - 2, GameServerHost.Account.Heroes.Count);
				// The server row for the raised hero must hold job level 2.
				Assert.Equal(2, GameServerHost.Account.Heroes.Find(row => Convert.ToInt64(row["sn"]) == sn)["job_level"]);
			});
		}
	
		[Fact]
		public void EnchantWithoutStonesSaysSoAndWithStonesRaisesTheEnchantLevel()
		{
			Run(() =>
			{
				Commands.Click(Card(listed => (int)listed.tiCharacter.grade == 2));
				Wait(1);
				P3Character hero = P3GlobalDatas.currSelectedCharacter;
				int grade = (int)hero.tiCharacter.grade;
				// The stone button index is the hero's grade, so a grade-2 hero uses the grade-2
				// stone button.
				string stone = Detail + "/scriptHeroEnchantMgr/aScriptEnchantStoneButtonMgr[" + grade + "]/button";
				Commands.Call(Detail, "OnClicked_TabButton_HeroEnchant", new string[0]);
				Wait(1);
				Commands.Click(stone);
				Commands.Call(Detail + "/scriptHeroEnchantMgr", "OnClicked_Ok", new string[0]);
				// Without stones the enchant is refused with a message, which is closed before
				// stones are added.
				Assert.Equal("영웅 강화에 필요한 강화석이 부족합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");

				// The stones a dungeon floor would have given, on both sides.
				P3GameMgr.Instance.aHeroEnchantStones[grade] = 5;
				// The count is set on both the client and the server account so that they agree
				// when the enchant is handled.
				GameServerHost.Account.Set("enchant_stone_" + grade, 5);
				Commands.Call(Detail + "/scriptHeroEnchantMgr", "OnClicked_Ok", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.True(Pump(() => hero.iEnchantLevel == 1));
				// Five more seconds let the enchant's effect end and its completion message
				// appear.
				Wait(5);

				Assert.Equal("영웅 강화가 완료되었습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Assert.Equal("[b]+1[-]", Label(Detail + "/scriptHeroInfoMgr/labelHeroEnchantLevel"));
				// From 5 stones to 3 means the enchant used 2; gold 9,000 is 1,000 below the
				// start.
				Assert.Equal(3, (int)P3GameMgr.Instance.aHeroEnchantStones[grade]);
				Assert.Equal("9,000", Label("UIMainTopInfoMgr/labelGold"));
			});
		}

		[Fact]
		public void EvolutionWithoutMaterialSaysSoAndWithOneGivesTheHeroOfTheNextGrade()
		{
			Run(() =>
			{
				// The account's hero at level 30 and enchant +5.
				Commands.Click(Card(hero => hero.iLevel == 30));
				Wait(1);
				// The serial is kept because evolution takes the chosen hero out of the client's
				// dictionary.
				long sn = P3GlobalDatas.currSelectedCharacter.iSN;
				Commands.Call(Detail, "OnClicked_TabButton_HeroEvolution", new string[0]);
				Wait(1);
				Commands.Call(Detail + "/scriptHeroEvolutionMgr", "OnClicked_GoEvolution", new string[0]);
				Assert.Equal("진화에 필요한 재료 영웅이 부족합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");

				Commands.Click(Detail + "/scriptHeroEvolutionMgr/scriptScrollView/item index:0");
				Commands.Call(Detail + "/scriptHeroEvolutionMgr", "OnClicked_GoEvolution", new string[0]);
				// The evolution waits for a second confirmation in the ready dialog inside the
				// evolution panel.
				Commands.Click(Detail + "/scriptHeroEvolutionMgr/systemMessagePanelMgr/scriptSystemMsgHeroEvoReadyMgr/buttonOk");
				Assert.True(Pump(() => !P3GameMgr.Instance.dicCharacters.ContainsKey(sn.ToString())));
				// The evolution's effect plays out (some game seconds) before the result shows.
				Pump(() => Commands.Find("SystemMsgMgr/prefSystemMsgHeroEvoResult(Clone)/labelMessage") != null, 20);

				Assert.Equal("영웅 진화가 완료되었습니다.", Label("SystemMsgMgr/prefSystemMsgHeroEvoResult(Clone)/labelMessage"));
				// The detail then shows the grade-2 hero that came out of the evolution.
				Assert.Equal("쿠로하", Label(Detail + "/scriptHeroInfoMgr/labelHeroName"));
				Assert.Equal((int)eCharacterGrade.Two, (int)P3GlobalDatas.currSelectedCharacter.tiCharacter.grade);
				// Gold 8,000 means the evolution cost 2,000 of the starting 10,000, and the client
				// and server hero counts must still match.
				Assert.Equal("8,000", Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal(P3GameMgr.Instance.dicCharacters.Count, GameServerHost.Account.Heroes.Count);
			});
		}

		[Fact]
		public void ReleaseRefusesAPartyMemberAndReleasesAnotherForGold()
		{
			Run(() =>
			{
				// A party member is picked first, to check that its release is refused.
				Commands.Click(Card(hero => hero.IsPartyMember()));
				Wait(1);
				Commands.Call(Detail, "OnClicked_Unsummon", new string[0]);
				Assert.Equal("파티 중인 영웅은 소환 해제할 수 없습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");

				// The list is opened again to pick a hero that is not in any party and is grade 3
				// or below.
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "HeroAndBag" });
				Wait(1);
				Commands.Click(Card(hero => !hero.IsPartyMember() && (int)hero.tiCharacter.grade <= 3));
				Wait(1);
				long sn = P3GlobalDatas.currSelectedCharacter.iSN;
				Commands.Call(Detail, "OnClicked_Unsummon", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.True(Pump(() => !P3GameMgr.Instance.dicCharacters.ContainsKey(sn.ToString())));
				Wait(1);

				Assert.Equal("소환해제 완료", Label(Detail + "/systemMessagePanelMgr/scriptSystemMsgRewardMgr/labelTitle"));
				// The release pays 100 gold: the top bar goes from 10,000 to 10,100, and the
				// hero's row leaves the server account.
				Assert.Equal("100", Label(Detail + "/systemMessagePanelMgr/scriptSystemMsgRewardMgr/scriptUIBattleRewardListObjMgr/labelGold"));
				Assert.Equal("10,100", Label("UIMainTopInfoMgr/labelGold"));
				Assert.DoesNotContain(GameServerHost.Account.Heroes, row => Convert.ToInt64(row["sn"]) == sn);
			});
		}

		[Fact]
		public void GroupReleaseWithNoneChosenSaysSoAndReleasesTheChosenHeroes()
		{
			Run(() =>
			{
				string panel = "MainSceneMgr/aGoPanels[7]";
				int heroes = GameServerHost.Account.Heroes.Count;
				// Group mode is entered and confirmed with nothing chosen, to check the refusal
				// message.
				Commands.Call(panel, "OnClicked_UnsummonGroupMode", new string[0]);
				Commands.Call(panel, "OnClicked_UnsummonGroup", new string[0]);
				Assert.Equal("선택된 영웅이 없습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");

				// The two serials are fixed with ToArray before any click, and each click then
				// finds its card again by serial.
				foreach (long sn in Listed().Where(hero => !hero.IsPartyMember() && (int)hero.tiCharacter.grade <= 3).Take(2).Select(hero => hero.iSN).ToArray())
					Commands.Click(Card(hero => hero.iSN == sn));
				Commands.Call(panel, "OnClicked_UnsummonGroup", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.True(Pump(() => P3GameMgr.Instance.dicCharacters.Count == heroes - 2));
				Wait(1);

				Assert.Equal("2명의 영웅을 소환 해제했습니다.", Label(panel + "/systemMessagePanelMgr/scriptSystemMsgRecvLetterResultMgr/labelMessage"));
				Assert.Equal((heroes - 2).ToString(), Label(panel + "/labelCount1"));
				// 10,200 is the starting 10,000 plus 100 for each of the two released heroes, the
				// same amount the single release pays.
				Assert.Equal("10,200", Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal(heroes - 2, GameServerHost.Account.Heroes.Count);
			});
		}

		[Fact]
		public void EtherConvertTurnsAGrownHeroIntoEtherOfItsElement()
		{
			Run(() =>
			{
				Commands.Click(Card(hero => hero.iLevel == 30));
				Wait(1);
				long sn = P3GlobalDatas.currSelectedCharacter.iSN;
				int element = (int)P3GlobalDatas.currSelectedCharacter.tiCharacter.element_type;
				// Ether of the hero's element before the conversion; it must rise by exactly 1.
				int ether = (int)P3GameMgr.Instance.aElements[element];
				Commands.Call(Detail, "OnClicked_EtherConvert", new string[0]);
				// This confirm button lives under the main scene's own message panel, not under
				// SystemMsgMgr.
				Commands.Click("MainSceneMgr/systemMessagePanelMgr/scriptSystemMsgHeroConvertMgr/buttonOk");
				Assert.True(Pump(() => !P3GameMgr.Instance.dicCharacters.ContainsKey(sn.ToString())));
				Wait(1);

				string result = Detail + "/systemMessagePanelMgr/scriptSystemMsgRewardMgr/";
				Assert.Equal("에테르 변환 완료", Label(result + "labelTitle"));
				Assert.Equal("1", Label(result + "scriptUIBattleRewardListObjMgr/labelDefaultItemName"));
				Assert.Equal(ether + 1, (int)P3GameMgr.Instance.aElements[element]);
				// Gold 9,000 means the conversion took 1,000 from the start.
				Assert.Equal("9,000", Label("UIMainTopInfoMgr/labelGold"));
			});
		}

		[Fact]
		public void CollectionListsTheHeroTableWithTheUnownedOnesUnknown()
		{
			Run(() =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "HeroCollection" });
				Wait(2);
				string list = "MainSceneMgr/aGoPanels[9]/scriptScrollView/";
				// The first element's heroes of the table: the account's own two (in either order) and the ether hero it lacks.
				Assert.Equal(new[] { "리안", "에르시아" }, new[] { Label(list + "item index:0/labelLevel"), Label(list + "item index:1/labelLevel") }.OrderBy(name => name, StringComparer.Ordinal));
				// The hero the account lacks is named "?" and its face is drawn black.
				Assert.Equal("?", Label(list + "item index:2/labelLevel"));
				Assert.Equal(Color.black, Commands.Find(list + "item index:2/spriteFace").GetComponents<UISprite>()[0].color);
			});
		}

		[Fact]
		public void CollectionAllFilterListsTheHeroesOfEveryElement()
		{
			Run(() =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "HeroCollection" });
				Wait(2);
				Commands.Call("MainSceneMgr/aGoPanels[9]", "OnClicked_FilterElementAll", new string[0]);
				Wait(1);
				string list = "MainSceneMgr/aGoPanels[9]/scriptScrollView/";
				// The first element alone lists three heroes; all elements list more.
				Assert.NotNull(Label(list + "item index:3/labelLevel"));
				// The first filter sprite, the All button, is lit white once that filter is
				// chosen.
				Assert.Equal(Color.white, Commands.Find("MainSceneMgr/aGoPanels[9]").GetComponents<PanelHeroCollectionMgr>()[0].aSpriteButtonFilterElements[0].color);
			});
		}

		[Fact]
		public void AwakenWithoutMaterialSaysSoAndWithOneRaisesTheMaxLevel()
		{
			Run(() =>
			{
				Commands.Click(Card(hero => hero.iLevel == 30));
				Wait(1);
				P3Character hero30 = P3GlobalDatas.currSelectedCharacter;
				Commands.Call(Detail, "OnClicked_TabButton_HeroAwaken", new string[0]);
				Wait(1);
				// Awakening without material is refused first; the first card of the awaken list
				// is then used as material.
				Commands.Call(Detail + "/scriptHeroAwakenMgr", "OnClicked_GoHeroAwaken", new string[0]);
				Assert.Equal("각성에 필요한 재료 영웅이 부족합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");

				Commands.Click(Detail + "/scriptHeroAwakenMgr/scriptScrollView/item index:0");
				Commands.Call(Detail + "/scriptHeroAwakenMgr", "OnClicked_GoHeroAwaken", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				// The wait is on the hero object kept from before; once its awaken level is 1, the
				// message and the detail show a cap of 35.
				Assert.True(Pump(() => hero30.iAwakenLevel == 1));
				Wait(5);

				Assert.Equal("영웅 각성 완료", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelTitle"));
				Assert.EndsWith("최대 레벨 : Lv 35", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				// The max-level sprite's name carries the new cap.
				Assert.Equal("UI_MaxLevel35", Commands.Find(Detail + "/scriptHeroInfoMgr/spriteHeroMaxLevel").GetComponents<UISprite>()[0].spriteName);
				Assert.Equal("9,000", Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal(P3GameMgr.Instance.dicCharacters.Count, GameServerHost.Account.Heroes.Count);
			});
		}

		[Fact]
		public void ElementEnchantWithAHeroOfTheSameElementRaisesTheElementLevel()
		{
			Run(() =>
			{
				// The target is a level-1 hero of table index 1 that is outside every party. The
				// element level-up screen lists candidates, and item 0 is taken as material.
				Commands.Click(Card(hero => !hero.IsPartyMember() && hero.iLevel == 1 && hero.tiCharacter.index == 1));
				Wait(1);
				P3Character target = P3GlobalDatas.currSelectedCharacter;
				Commands.Call("MainSceneMgr", "OnClicked_SubMenuButton_HeroSelect_ElementLvUp", new string[0]);
				Wait(2);
				string select = "MainSceneMgr/aGoPanels[6]";
				// The label reads the current multiplier, then the next one in blue: x1▶x2 before
				// the level-up and x2▶x3 after it.
				Assert.Equal("x1▶[0000FF]x2[-]", Label(select + "/scriptCurrentHeroListObjMgr/labelElementEnchant"));
				Commands.Call(select + "/scriptScrollView/item index:0", "OnClicked_Button", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				// The target's element level reaching 2 marks the server's answer.
				Assert.True(Pump(() => target.iElementLevel == 2));
				Wait(1);

				Assert.Equal("영웅 속성 레벨 업!", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelTitle"));
				Assert.Equal("x2▶[0000FF]x3[-]", Label(select + "/scriptCurrentHeroListObjMgr/labelElementEnchant"));
				Assert.Equal(P3GameMgr.Instance.dicCharacters.Count, GameServerHost.Account.Heroes.Count);
			});
		}

		[Fact]
		public void ExpItemRefusesAHeroAtMaxLevelAndRaisesAnotherHerosExp()
		{
			Run(() =>
			{
				Commands.Click(Card(hero => hero.iLevel == 30));
				Wait(1);
				Commands.Call(Detail, "OnClicked_ExpUp", new string[0]);
				// At level 30 the potion is refused, with the max-level note in the right-hand
				// message label.
				Assert.Contains("(현재 영웅이 최대 레벨입니다.)", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Right"));
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");

				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "HeroAndBag" });
				Wait(1);
				Commands.Click(Card(hero => hero.iLevel == 1));
				Wait(1);
				P3Character hero1 = P3GlobalDatas.currSelectedCharacter;
				// Count of stackable item 1 before use, to check that exactly one is spent.
				int potions = P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount(1);
				Commands.Call(Detail, "OnClicked_ExpUp", new string[0]);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				// The level-1 hero's exp reaching 10 marks the answer.
				Assert.True(Pump(() => hero1.iExp == 10));
				Wait(1);

				Assert.Equal("영웅 경험치 물약 사용 완료", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelTitle"));
				Assert.EndsWith("영웅의 경험치가 10 증가하였습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Assert.Equal(potions - 1, P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount(1));
			});
		}

		[Fact]
		public void EquipSlotOpensOnlyOnAGradeFiveHeroForAnotherHero()
		{
			Run(() =>
			{
				Commands.Click(Card(hero => (int)hero.tiCharacter.grade < 5));
				Wait(1);
				// Ring2 is passed as the slot; a hero below grade 5 is refused.
				Commands.Call(Detail, "OnClicked_EquipSlot", new[] { "Ring2" });
				Assert.Equal("반지 슬롯 확장은 5성 이상의 영웅들만 가능합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");

				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "HeroAndBag" });
				Wait(1);
				Commands.Click(Card(hero => (int)hero.tiCharacter.grade == 5));
				Wait(1);
				P3Character hero5 = P3GlobalDatas.currSelectedCharacter;
				int heroes = P3GameMgr.Instance.dicCharacters.Count;
				Commands.Call(Detail, "OnClicked_EquipSlot", new[] { "Ring2" });
				// The open dialog's OK sends the request, and the slot's lock flag clearing marks
				// the answer.
				Commands.Call(Detail + "/systemMessagePanelMgr/scriptUIEquipSlotOpenMgr", "OnClicked_Ok", new string[0]);
				Assert.True(Pump(() => !hero5.aEquipSlotLock[(int)eEquipSlotType.Ring2]));
				Wait(1);

				// The opened slot's item icon on the detail panel is checked.
				Assert.Equal("Icon_Item000", Commands.Find(Detail + "/aEquipItems[5]/spriteItemIcon").GetComponents<UISprite>()[0].spriteName);
				// One hero fewer means the opening used another hero, and gold goes from 10,000 to
				// 0.
				Assert.Equal(heroes - 1, P3GameMgr.Instance.dicCharacters.Count);
				Assert.Equal("0", Label("UIMainTopInfoMgr/labelGold"));
			});
		}
	}
}
