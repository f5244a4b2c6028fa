/*
 * Summon and item tests on the main scene: each starts the game in its own folder, drives the
 * summon, bag and equip panels through handler calls and clicks, and compares hero counts, gold
 * and labels with the items stored in the account. The ring helpers build on one another.
 * OpenRingSlot goes from the bag's hero tab to the first hero's ring slot and opens the item
 * panel, EquipRing picks row 1 and confirms, and WornRingTab equips the ring, reopens the slot
 * without going through the bag and switches to the given tab.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	/// <summary>Summons and items, from the main scene's panels, answered by the server stand-in.</summary>
	public class SummonTests
	{
		/// <summary>Runs game seconds, as the typed command "wait" does.</summary>
		static void Wait(float seconds)
		{
			// Pump stops once game time reaches end; its second argument, 30, is the bound given
			// to Pump whatever number of seconds is asked for.
			float end = Time.time + seconds;
			Pump(() => Time.time >= end, 30);
		}

		static void Call(string path, string method, params string[] args)
		{
			// No frames are run after the call, so each step that needs an answer is followed by
			// Wait.
			Commands.Call(path, method, args);
		}

		[Fact]
		public void ElementSummonShowsTheNewHeroAddsItToTheHeroesAndSpendsTheCrystals()
		{
			FromStart("summon", () =>
			{
				const string panel = "MainSceneMgr/aGoPanels[8]";
				int heroes = P3GameMgr.Instance.dicCharacters.Count;
				Call("MainSceneMgr", "ProcMenuButton", "HeroSummon");
				Call(panel, "OnClicked_Element1");
				Call(panel, "OnClicked_SummonGo");
				// Ten game seconds let the summon's request and screens finish before the new hero
				// and its name label are checked.
				Wait(10);
				Assert.Equal(heroes + 1, P3GameMgr.Instance.dicCharacters.Count);
				Assert.Equal(P3GlobalDatas.currSelectedCharacter.tiCharacter.NSL_name(), Label(panel + "/labelName"));

				// The free summon is spent; the next one takes the five fire crystals, the third finds none.
				Call(panel, "OnClicked_SummonGo");
				Wait(10);
				Assert.Equal(heroes + 2, P3GameMgr.Instance.dicCharacters.Count);
				// The fire button's counter reads 0/5 once the five crystals are spent; the third
				// summon adds no hero and shows the shortage message at once.
				Assert.Equal("0/5", Label(panel + "/aElementButtons[1]/Label"));
				Call(panel, "OnClicked_SummonGo");
				Assert.Equal(heroes + 2, P3GameMgr.Instance.dicCharacters.Count);
				Assert.Contains("정수가 부족합니다", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			});
		}

		const string Bag = "MainSceneMgr/aGoPanels[7]";
		const string Message = "SystemMsgMgr/prefSystemMessage(Clone)";

		static void OpenBag()
		{
			Call("MainSceneMgr", "ProcMenuButton", "HeroAndBag");
			Call(Bag, "OnClicked_TabButton_Bag");
		}

		[Fact]
		public void BagListsTheAccountsItemsWithTheirNames()
		{
			FromStart("bag", () =>
			{
				OpenBag();
				// The count label must equal the number of item rows in the account.
				Assert.Equal(GameServerHost.Account.Items.Count.ToString(), Label(Bag + "/labelCount1"));
				Assert.Equal("초보자의 반지", Label(Bag + "/aScriptScrollView[2]/item index:3/labelEquipName"));
				Assert.Equal("x5", Label(Bag + "/aScriptScrollView[2]/item index:1/scriptItemIconMgr/labelItemOpt"));
			});
		}

		[Fact]
		public void SellingARingGivesItsPriceAndTakesItFromTheBag()
		{
			FromStart("sell", () =>
			{
				OpenBag();
				int gold = P3GameMgr.Instance.iGold;
				int items = GameServerHost.Account.Items.Count;
				Call(Bag + "/aScriptScrollView[2]/item index:3", "OnClicked_Button");
				Assert.Equal("100", Label(Message + "/groupItem/labelPrice"));
				Commands.Click(Message + "/groupButtons/buttonOK");
				Wait(2);
				Assert.Equal(gold + 100, (int)P3GameMgr.Instance.iGold);
				Assert.Equal((items - 1).ToString(), Label(Bag + "/labelCount1"));
				// Item code 3 is the ring (the equip test finds iIndex 3 in the ring slot), and no
				// row of that code may remain in the account.
				Assert.DoesNotContain(GameServerHost.Account.Items, row => (int)row["code"] == 3);
			});
		}

		const string Equip = "MainSceneMgr/aGoPanels[10]";

		/// <summary>The first hero's ring slot from its detail: the slot sets the slot type, the sub menu opens the item panel.</summary>
		static P3Character OpenRingSlot(bool fromBag = true)
		{
			// fromBag is false when the game is already back on the hero's detail after an equip,
			// so the slot can be used directly.
			if (fromBag)
			{
				Call("MainSceneMgr", "ProcMenuButton", "HeroAndBag");
				Call(Bag, "OnClicked_TabButton_Hero");
				Wait(1);
				Commands.Click(Bag + "/aScriptScrollView[1]/item index:0");
				Wait(1);
			}
			Call("MainSceneMgr/aGoPanels[5]/scriptHeroInfoMgr", "OnClicked_EquipSlot", "Ring");
			Call("MainSceneMgr", "OnClicked_SubMenuButton_ItemEquip");
			Wait(3);
			return P3GlobalDatas.currSelectedCharacter;
		}

		static void EquipRing()
		{
			// Row 1 of the item list is the ring, as the equip test shows, and the system
			// message's OK confirms the equip.
			Call(Equip + "/scriptUIItemEquipMgr/scriptScrollView/item index:1", "OnClicked_Button");
			Commands.Click(Message + "/groupButtons/buttonOK");
			Wait(3);
		}

		/// <summary>The ring equipped, then the tab of the worn ring's item panel opened.</summary>
		static P3Character WornRingTab(string tab)
		{
			P3Character hero = OpenRingSlot();
			EquipRing();
			OpenRingSlot(false);
			Call(Equip, "OnClicked_CloseMessage"); // the worn item's note the slot showed
			Call(Equip, tab);
			Wait(1);
			return hero;
		}

		[Fact]
		public void EquippingARingPutsItOnTheHeroAndTakesItFromTheBag()
		{
			FromStart("equip", () =>
			{
				P3Character hero = OpenRingSlot();
				Assert.Equal("초보자의 반지", Label(Equip + "/scriptUIItemEquipMgr/scriptScrollView/item index:1/labelEquipName"));
				EquipRing();
				// The worn ring keeps index 3, and its serial number is no longer found in the
				// inventory manager.
				Assert.Equal(3, (int)hero.aEquipSlots[(int)eEquipSlotType.Ring].iIndex);
				Assert.Null(P3GameMgr.Instance.invenMgr.GetItem(hero.aEquipSlots[(int)eEquipSlotType.Ring].iSN));
				Assert.DoesNotContain(GameServerHost.Account.Items, row => (int)row["code"] == 3);
			});
		}

		[Fact]
		public void UnequippingTheRingPutsItBackInTheBag()
		{
			FromStart("unequip", () =>
			{
				P3Character hero = OpenRingSlot();
				EquipRing();
				OpenRingSlot(false); // the equip went back to the hero's detail
				Assert.Equal("초보자의 반지", Label(Equip + "/scriptCurrentItemListObjMgr/labelEquipName"));
				// The serial number is read before the unequip because the slot is null
				// afterwards.
				long sn = hero.aEquipSlots[(int)eEquipSlotType.Ring].iSN;
				Call(Equip, "OnClicked_UnEquipOK");
				Wait(2);
				Assert.Null(hero.aEquipSlots[(int)eEquipSlotType.Ring]);
				Assert.NotNull(P3GameMgr.Instance.invenMgr.GetItem(sn));
				Assert.Contains(GameServerHost.Account.Items, row => (int)row["code"] == 3);
			});
		}

		[Fact]
		public void EnchantingTheWornRingWithASwordRaisesItsLevelForItsPrice()
		{
			FromStart("itemenchant", () =>
			{
				P3Character hero = WornRingTab("OnClicked_TabButton_ItemEnchant");
				Commands.Click(Equip + "/scriptUIItemEnchantMgr/scriptScrollView/item index:0");
				Call(Equip + "/scriptUIItemEnchantMgr", "OnClicked_ItemEnchant");
				// The sword in row 0 gives a 100% rate; gold falling by 100 and item code 7
				// leaving the account show the price was paid and the sword used up.
				Assert.Equal("100%", Label("SystemMsgMgr/prefSystemMsgItemEnchant(Clone)/labelSuccRate"));
				int gold = P3GameMgr.Instance.iGold;
				Commands.Click("SystemMsgMgr/prefSystemMsgItemEnchant(Clone)/goButtonOk");
				Wait(2);
				Assert.Equal(1, (int)hero.aEquipSlots[(int)eEquipSlotType.Ring].iEnchantLevel);
				Assert.Equal(gold - 100, (int)P3GameMgr.Instance.iGold);
				Assert.Equal("초보자의 반지+1", Label("SystemMsgMgr/prefSystemMsgItemEnchantComplete(Clone)/labelItemName"));
				Assert.DoesNotContain(GameServerHost.Account.Items, row => (int)row["code"] == 7);
			});
		}

		[Fact]
		public void TransferringTheWornRingMovesItToTheOtherHeroForTheGoldPrice()
		{
			FromStart("transfer", () =>
			{
				P3Character hero = WornRingTab("OnClicked_TabButton_ItemTransfer");
				const string row = Equip + "/scriptUIItemTransferMgr/scriptScrollView/item index:0";
				// The target hero is read from the first row of the transfer list before the
				// transfer so that its ring slot can be checked afterwards.
				P3Character target = Commands.Find(row).GetComponent<UIHeroListObjForItemTransferMgr>().GetCharacter();
				Call(row, "OnClicked_ItemIcon", "Ring");
				Call(Equip + "/scriptUIItemTransferMgr", "OnClicked_Transfer");
				Commands.Click(Message + "/groupButtons/buttonOK");
				Wait(5);
				Assert.Null(hero.aEquipSlots[(int)eEquipSlotType.Ring]);
				Assert.Equal(3, (int)target.aEquipSlots[(int)eEquipSlotType.Ring].iIndex);
				Assert.Equal(0, (int)P3GameMgr.Instance.iGold);
				Assert.Equal("초보자의 반지 장비 전달 완료!", Label(Message + "/labelTitle"));
			});
		}
	}
}
