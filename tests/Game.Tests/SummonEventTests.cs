using GameServer;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	/// <summary>The event summon, the summon list, an item's retry enchant and the bag's expansion, from the start.</summary>
	public class SummonEventTests
	{
		const string Summon = "MainSceneMgr/aGoPanels[8]";
		const string Bag = "MainSceneMgr/aGoPanels[7]";
		const string Equip = "MainSceneMgr/aGoPanels[10]";
		const string Message = "SystemMsgMgr/prefSystemMessage(Clone)";

		static void Call(string path, string method, params string[] args)
		{
			Commands.Call(path, method, args);
			Pump(() => false, 1);
		}

		/// <summary>The account's sale event summon: its first button gives a hero for 30 jewels; the second, dearer than the jewels left, says so.</summary>
		[Fact]
		public void EventSummonGivesItsHeroForItsJewelsAndWithoutThemSaysSo()
		{
			FromStart("eventsummon", () =>
			{
				Call("MainSceneMgr", "ProcMenuButton", "HeroSummon");
				Call(Summon, "OnClicked_EventSummonTab");
				Assert.Equal("초기화: 매일 00:00", Label(Summon + "/labelResetTime[1]"));
				int heroes = P3GameMgr.Instance.dicCharacters.Count;
				Call(Summon, "OnClicked_EventSummon");
				Assert.True(Pump(() => Label(Summon + "/labelMessage") == "영웅이 소환되었습니다! (1/1)", 20));
				Assert.Equal(heroes + 1, P3GameMgr.Instance.dicCharacters.Count);
				Assert.Equal("10", Label("UIMainTopInfoMgr/labelJewel"));

				Call(Summon, "OnClicked_EventRepeatSummon");
				Assert.StartsWith("보석이 부족합니다.", Label(Message + "/labelMessage_Full"));
			}, account => account.Set("cash", 40));
		}

		/// <summary>An event of one button: its repeat summon, refused by the server, says so and leaves the panel usable, the white curtain gone.</summary>
		[Fact]
		public void RefusedEventSummonSaysSoAndTakesTheWhiteCurtainAway()
		{
			FromStart("eventsummonrefused", () =>
			{
				Call("MainSceneMgr", "ProcMenuButton", "HeroSummon");
				Call(Summon, "OnClicked_EventSummonTab");
				Call(Summon, "OnClicked_EventRepeatSummon");
				Assert.True(Pump(() => Label(Message + "/labelTitle") == "이벤트 소환 실패", 20));
				Assert.False(Commands.Find(Summon).GetComponent<PanelHeroSummonMgr>().goPanelWhiteCurtain.activeSelf);
				Assert.True(PanelBorderMgr.Instance.IsInputAble());
			}, account => ((System.Collections.Generic.List<int[]>)account.EventSummon["steps"]).RemoveRange(1, 2));
		}

		/// <summary>The summon list's tabs: every hero in use for jewels, those of grades 1 to 3 for an element.</summary>
		[Fact]
		public void SummonListTabsListTheHeroesEachSummonGives()
		{
			FromStart("summonlist", () =>
			{
				const string List = "MainSceneMgr/aGoPanels[14]";
				Call("MainSceneMgr", "ProcMenuButton", "SummonList");
				Call(List, "OnClicked_CashSummonList");
				Assert.Contains("★5 라그나 (물)\n", Label(List + "/lableSummonList"));
				Call(List, "OnClicked_ElementSummonList");
				Assert.StartsWith("★1 에르시아 (불)\n★1 모리아 (물)\n★2 쿠로하 (나무)\n", Label(List + "/lableSummonList"));
				Assert.DoesNotContain("★5", Label(List + "/lableSummonList"));
			});
		}

		/// <summary>The ring enchanted twice, worn, gets its bonus stat drawn anew for 2 jewels.</summary>
		[Fact]
		public void RetryEnchantDrawsTheWornRingsBonusAnewForItsJewels()
		{
			FromStart("retryenchant", () =>
			{
				Call("MainSceneMgr", "ProcMenuButton", "HeroAndBag");
				Call(Bag, "OnClicked_TabButton_Hero");
				Commands.Click(Bag + "/aScriptScrollView[1]/item index:0");
				Pump(() => false, 1);
				Commands.Call("MainSceneMgr/aGoPanels[5]/scriptHeroInfoMgr", "OnClicked_EquipSlot", new[] { "Ring" });
				Call("MainSceneMgr", "OnClicked_SubMenuButton_ItemEquip");
				Pump(() => false, 2);
				Call(Equip + "/scriptUIItemEquipMgr/scriptScrollView/item index:0", "OnClicked_Button");
				Commands.Click(Message + "/groupButtons/buttonOK");
				Pump(() => false, 3);
				P3Item ring = P3GlobalDatas.currSelectedCharacter.aEquipSlots[(int)eEquipSlotType.Ring];
				Commands.Call("MainSceneMgr/aGoPanels[5]/scriptHeroInfoMgr", "OnClicked_EquipSlot", new[] { "Ring" });
				Call("MainSceneMgr", "OnClicked_SubMenuButton_ItemEquip");
				Pump(() => false, 2);
				Call(Equip, "OnClicked_CloseMessage");
				Call(Equip, "OnClicked_TabButton_ItemReEnchant");
				Assert.Equal("2", Label(Equip + "/scriptUIItemReEnchantMgr/labelButtonJewel"));
				Call(Equip + "/scriptUIItemReEnchantMgr", "OnClicked_ItemReEnchant");
				Commands.Click(Message + "/groupButtons/buttonOK");

				Assert.True(Pump(() => Label(Message + "/labelTitle") == "견습생의 반지 아이템 재감정 완료", 10));
				Assert.InRange((long)ring.iBonusCombatStatFlag, 1, 6);
				Assert.Equal("498", Label("UIMainTopInfoMgr/labelJewel"));
				Assert.Equal(498, System.Convert.ToInt32(GameServerHost.Account.Get("cash")));
			});
		}

		/// <summary>The bag's expansion buys ten slots for 50 jewels; with the jewels left short it says so.</summary>
		[Fact]
		public void BagExpansionBuysTenSlotsForItsJewelsAndWithoutThemSaysSo()
		{
			FromStart("bagslots", () =>
			{
				Call("MainSceneMgr", "ProcMenuButton", "HeroAndBag");
				Call(Bag, "OnClicked_TabButton_Bag");
				Call(Bag, "OnClicked_AddSlot");
				Commands.Click(Bag + "/scriptUIShopMessageMgr/btnModeBuy_Ok");
				Assert.True(Pump(() => Label(Bag + "/labelCount2") == "/110", 10));
				Assert.Equal("10", Label("UIMainTopInfoMgr/labelJewel"));

				Commands.Click(Bag + "/scriptUIShopMessageMgr/btnModeConfirm_Ok");
				Call(Bag, "OnClicked_AddSlot");
				Assert.StartsWith("보석이 부족합니다.", Label(Message + "/labelMessage_Full"));
			}, account => account.Set("cash", 60));
		}
	}
}
