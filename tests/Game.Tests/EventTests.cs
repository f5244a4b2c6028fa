/*
 * Each test plays event content from a returning player's login: an event tower floor fought to
 * its result, the event shop's goods and purchase dialog, the banners for several running events,
 * and a castle attack fought to its result. The local Call helper invokes a method on an object by
 * path and then runs one second of frames, so each step's panel has reacted before the next step
 * finds objects in it. Event panels are reached through their index in the main scene's panel
 * array. Only the banner test changes the account before the login.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class EventTests
	{
		/// <summary>
		/// The pump's condition is always false, so it always runs the full second; it is used
		/// where no state change is awaited.
		/// </summary>
		static void Call(string path, string method)
		{
			Commands.Call(path, method, new string[0]);
			Pump(() => false, 1);
		}

		/// <summary>The event's panels, as the main scene's array holds them.</summary>
		const string EventTower = "MainSceneMgr/aGoPanels[33]";
		const string EventShop = "MainSceneMgr/aGoPanels[35]";

		[Fact]
		public void AnEventTowersFloorIsFoughtToItsResultWithTheEventsPT()
		{
			FromStart("event-tower", () =>
			{
				Call("MainSceneMgr", "OnClicked_GoEvent");
				// The floor's index label appears only once the event floor list is built, so this
				// wait also orders the floor's touch after the list.
				Assert.True(Pump(() => Label(EventTower + "/FloorObj003_003/labelFloorIndex") == "3", 10));
				Call(EventTower + "/FloorObj003_003", "OnClicked_Enter");
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.BattleReady, 5));
				Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
				Call("MainSceneMgr/aGoPanels[" + (int)eMainMode.BattleReady + "]", "OnClicked_BattleGo");
				Assert.True(Pump(() => Application.loadedLevelName == "DungeonTacticsScene", 10));
				// The floor's board loaded and its entry shown (EnterDungeonAniEnd).
				Assert.True(Pump(() => P3GlobalBattleDatas._puzzlelogic != null && P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsFloorInReady, 25));
				BlockInterface monster = P3GlobalBattleDatas._puzzlelogic.GetBlock(DungeonChanges.MonsterBlocks[0]);
				Commands.Click(Commands.PathOf(monster.gameObject));
				// The key monster beaten, the party walks to the floor's result: the event's PT it brought.
				string result = "PuzzleUI/PuzzleCamera/PuzzleController/_puzzlelogic/reward_item_mgr/go_UIReward/";
				// Up to 60 seconds for the battle, the walk and the result; the first reward row's
				// PT label reading "PT 10" is what ends the wait.
				Assert.True(Pump(() => Label(result + "BattleRewardBox_001/prefBattleRewardListObj(Clone)/lablePT") == "PT 10", 60));
				Assert.Equal("3", Label(result + "labelFloorTitle"));
			});
		}

		[Fact]
		public void TheEventShopListsTheMerchantsGoodsAndAPurchaseIsAsked()
		{
			FromStart("event-shop", () =>
			{
				Call("MainSceneMgr", "OnClicked_GoEvent");
				Assert.True(Pump(() => P3GameMgr.Instance.eventDungeonMgr.IsReceviedEventFloorList(), 10));
				// ProcMenuButton takes the mode by its enum name as a string.
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { eMainMode.EventNpcShop.ToString() });
				Pump(() => false, 2);
				Assert.Equal("50", Label(EventShop + "/labelShopTitlePP"));
				Assert.Equal("골드\n+1,000", Label(EventShop + "/goGrid/ShopListObj000_1/labelName"));
				Assert.Equal("30", Label(EventShop + "/goGrid/ShopListObj001_2/labelButtonPVPPoint"));
				Call(EventShop + "/goGrid/ShopListObj000_1", "OnClicked_Button");
				// The price is shown in event points, not gold.
				Assert.Equal("이벤트 포인트 10", Label(EventShop + "/scriptShopMessageMgr/labelPrice"));
				Commands.Click(EventShop + "/scriptShopMessageMgr/btnModeBuy_Ok");
				// Only the dialog title's change is checked; the purchase's outcome is not
				// awaited.
				Assert.True(Pump(() => Label(EventShop + "/scriptShopMessageMgr/labelTitle") == "구입중...", 5));
			});
		}

		[Fact]
		public void FiveRunningEventsEachGetABannerAndTheFirstIsCentred()
		{
			FromStart("event-banners", () =>
			{
				const string Banners = "MainSceneMgr/scriptUIEventMgr/scriptScrollView/scriptGridEvent/";
				// Banner objects are numbered from zero, so Event004 holds the title built from sn
				// 5 below.
				Assert.Equal("Event 5", Label(Banners + "Event004/labelTitle"));
				Assert.Equal("Event Tower", Label("MainSceneMgr/scriptUIEventMgr/lableEventName"));
			}, account =>
			{
				for (long sn = 3; sn <= 5; sn++)
				{
					// Case-insensitive keys, like the account's other event entries take.
					System.Collections.Generic.Dictionary<string, object> shop = new System.Collections.Generic.Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
					shop["sn"] = sn;
					// Each added event is an NPC shop with empty image names.
					shop["type"] = (int)dralelor.eEventType.NPC_SHOP;
					shop["title"] = "Event " + sn;
					shop["title_image"] = "";
					shop["pt_image"] = "";
					account.Events.Add(shop);
				}
			});
		}

		[Fact]
		public void TheCastleAttackFightsTheDefendersSecondGuardLineToItsResult()
		{
			FromStart("event-castle", () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { eMainMode.Castle.ToString() });
				Pump(() => false, 3);
				Call("MainSceneMgr/aGoPanels[26]", "OnClickAttackReady");
				Call("MainSceneMgr/aGoPanels[27]", "OnClicked_Search");
				Call("MainSceneMgr/aGoPanels[27]", "OnClicked_Matching");
				Assert.True(Pump(() => Application.loadedLevelName == "CastleScene", 10));
				// The castle battle has up to 90 seconds to reach its result; any non-empty
				// win/loss label ends the wait.
				Assert.True(Pump(() => !string.IsNullOrEmpty(Label("PanelCastleResultMgr/labelPVPResultTotalWinLose")), 90));
				// The first line beaten, the second came (NextDevilCastleEnemyState) and was beaten too.
				Assert.Equal(2, P3GameMgr.Instance.devilCastleMgr.GetCurEnemyState());
				Assert.Equal("[c][00ff00]1승 [ff0000]0패 [00ffff][-][/c]", Label("PanelCastleResultMgr/labelPVPResultTotalWinLose"));
			});
		}
	}
}
