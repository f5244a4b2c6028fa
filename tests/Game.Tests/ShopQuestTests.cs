using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop, letter box, quest and attendance jobs, from the start through the main scene's panels.</summary>
	public class ShopQuestTests
	{
		static bool Pump(Func<bool> condition, double seconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds)
					return false;
				Engine.Frame();
				Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>Frames for the given real seconds, so the loopback answers and the panels' tweens arrive.</summary>
		static void Wait(double seconds)
		{
			Pump(() => false, seconds);
		}

		static string Label(string path)
		{
			GameObject go = Commands.Find(path);
			return go != null ? go.GetComponents<UILabel>().First().text : null;
		}

		/// <summary>The start, signed in as a guest, up to the main scene's room.</summary>
		static void ToMainScene()
		{
			Engine.Reset();
			Program.StartServer();
			GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
			Scenes.Install();
			Engine.LoadScene("SplashScene");
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New" || (PanelBorderMgr.Instance != null && PanelBorderMgr.Instance.goMessage.activeSelf), 30));
			if (Application.loadedLevelName != "MainScene_New")
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
			Wait(3);
		}

		static void Stop()
		{
			PatchServer.Stop();
			GameServerHost.Stop();
		}

		[Fact]
		public void ShopBuysGoldWithJewelsAndShowsTheNewBalance()
		{
			ToMainScene();
			try
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "Shop" });
				Commands.Call("MainSceneMgr/aGoPanels[13]", "OnClicked_TabButton02", new string[0]);
				Wait(1);
				Commands.Call("MainSceneMgr/aGoPanels[13]/goGrid/ShopListObj000_2", "OnClicked_Button", new string[0]);
				Wait(1);
				Commands.Click("MainSceneMgr/aGoPanels[13]/scriptShopMessageMgr/btnModeBuy_Ok");
				Wait(2);

				Assert.Equal("구입 완료", Label("MainSceneMgr/aGoPanels[13]/scriptShopMessageMgr/labelTitle"));
				Assert.Equal("11,000", Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal("490", Label("UIMainTopInfoMgr/labelJewel"));
				Assert.Equal(490, Convert.ToInt32(GameServerHost.Account.Get("cash")));

				// Goods dearer than the jewels left: the game's own check stops the purchase.
				Commands.Click("MainSceneMgr/aGoPanels[13]/scriptShopMessageMgr/btnModeConfirm_Ok");
				Wait(1);
				Commands.Call("MainSceneMgr/aGoPanels[13]/goGrid/ShopListObj001_3", "OnClicked_Button", new string[0]);
				Wait(1);
				Assert.StartsWith("보석이 부족합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Assert.Equal(490, Convert.ToInt32(GameServerHost.Account.Get("cash")));
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void ShopRealMoneyPurchaseGoesToBillingWhichAnswersUnpaid()
		{
			ToMainScene();
			try
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "Shop" });
				Wait(1);
				Commands.Call("MainSceneMgr/aGoPanels[13]/goGrid/ShopListObj000_1", "OnClicked_Button", new string[0]);
				Wait(1);
				// The age check comes first: "20 or older", confirmed.
				Commands.Click("SystemMsgMgr/prefSystemMsgCheckAge(Clone)/goButtonC");
				Wait(1);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Wait(1);
				Commands.Click("MainSceneMgr/aGoPanels[13]/scriptShopMessageMgr/btnModeBuy_Ok");
				Wait(2);

				Assert.Equal("결제 실패", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelTitle"));
				Assert.Equal("결제가 완료되지 않았습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Assert.Equal(500, (int)P3GameMgr.Instance.iJewel);
				Assert.Equal(500, Convert.ToInt32(GameServerHost.Account.Get("cash")));
			}
			finally
			{
				Stop();
			}
		}

		[Fact]
		public void LetterBoxListsTakesOneThenAllAndSaysWhenNothingIsLeft()
		{
			ToMainScene();
			try
			{
				const string result = "MainSceneMgr/aGoPanels[15]/scriptSystemMessagePanelMgr/scriptSystemMsgRecvLetterResultMgr/labelMessage";
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "LetterBox" });
				Wait(2);
				Assert.Equal(3, P3GameMgr.Instance.letterBoxMgr.dicLetters.Count);

				Commands.Call("MainSceneMgr/aGoPanels[15]", "RecvFirstLetter", new string[0]);
				Wait(2);
				Assert.Equal("1개의 편지를 받았습니다.", Label(result));
				Assert.Equal(2, GameServerHost.Account.Posts.Count);

				Commands.Call("MainSceneMgr/aGoPanels[15]", "OnClicked_RecvAll", new string[0]);
				Wait(2);
				Assert.Equal("2개의 편지를 받았습니다.", Label(result));
				Assert.Equal("11,000", Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal("550", Label("UIMainTopInfoMgr/labelJewel"));
				Assert.Empty(GameServerHost.Account.Posts);

				Commands.Call("MainSceneMgr/aGoPanels[15]", "OnClicked_RecvAll", new string[0]);
				Wait(2);
				Assert.Equal("모두 받기로 받을 수 있는 편지가 없습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			}
			finally
			{
				Stop();
			}
		}
	}
}
