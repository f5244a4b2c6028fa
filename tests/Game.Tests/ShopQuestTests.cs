/*
 * Shop, letter box, quest and attendance tests: each starts the game in its own folder, calls
 * panel handlers or clicks by scene path, and waits game time for answers and tweens. It then
 * checks the on-screen labels and the account kept by GameServerHost together, so a purchase or
 * reward is shown and stored alike. The panel indices in the paths pick the main scene's panels:
 * 13 for the shop, 15 the letter box, 16 quests, 31 and 32 the two attendance panels.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	/// <summary>The shop, letter box, quest and attendance jobs, from the start through the main scene's panels.</summary>
	public class ShopQuestTests
	{
		/// <summary>Frames for the given seconds of the game's time, so the loopback answers and the panels' tweens arrive.</summary>
		static void Wait(double seconds)
		{
			// The condition is always false, so Pump runs for the full time and its result is not
			// used.
			Pump(() => false, seconds);
		}

		[Fact]
		public void AttendanceAndEventAttendanceAfterTheLoginShowTheDaysAndSendTodaysRewardsToTheLetterBox()
		{
			// The job first waits up to 10 seconds for the main scene to reach the attendance mode
			// and accept input, and only then reads the panel.
			FromTutorialStep("attendance", (int)eTutorialType._End, () =>
			{
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Attendance && PanelBorderMgr.Instance.IsInputAble(), 10));
				Wait(2);
				Assert.Equal("[FFFF00FF]출석체크 [00FF00FF] 1 [FFFF00FF] 일차 보상이 [00FF00FF]우편함[FFFF00FF]으로 발송되었습니다.", Label("MainSceneMgr/aGoPanels[31]/labelMessage"));
				Assert.Equal("1", Label("MainSceneMgr/aGoPanels[31]/goGrid/AttendanceListObj000_1/attendance_days[0]/label_day"));
				Assert.Equal("1000G", Label("MainSceneMgr/aGoPanels[31]/goGrid/AttendanceListObj000_1/attendance_days[0]/reward_steps[0]/labelGold"));
				// Five letters are expected after the login, and the fifth (index 4) carries the
				// 1000 shown as the first day's gold.
				Assert.Equal(5, GameServerHost.Account.Posts.Count);
				Assert.Equal(1000, Convert.ToInt32(GameServerHost.Account.Posts[4]["add_count"]));

				// Closing it asks for the login event: its first day is received, its gold sent as a letter.
				Commands.Call("MainSceneMgr", "OnClicked_ClosePanel", new string[0]);
				Wait(3);
				Assert.Equal(eMainMode.EventAttendance, P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode);
				// The scroll text is polled because the event panel fills it only after its
				// request is answered; the letter it adds is the sixth post (index 5), carrying
				// the 500.
				Assert.True(Pump(() => Label("MainSceneMgr/aGoPanels[32]/labelScrollText") == "출석 1회차", 5));
				Assert.Equal("출석 1회차 보상으로 \n골드 500\n을 획득 하였습니다.", Label("MainSceneMgr/aGoPanels[32]/labelTextBox"));
				Assert.Equal(500, Convert.ToInt32(GameServerHost.Account.Posts[5]["add_count"]));
			});
		}

		[Fact]
		public void ShopBuysGoldWithJewelsAndShowsTheNewBalance()
		{
			FromStart("shop", () =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Shop", new string[0]);
				Commands.Call("MainSceneMgr/aGoPanels[13]", "OnClicked_TabButton02", new string[0]);
				Wait(1);
				Commands.Call("MainSceneMgr/aGoPanels[13]/goGrid/ShopListObj000_2", "OnClicked_Button", new string[0]);
				Wait(1);
				// Confirming the buy of the second tab's card: afterwards the top bar shows 11,000
				// gold and 490 jewels, and the account's cash agrees.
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
				// The account's cash is still 490, so the refused purchase changed nothing stored.
				Assert.Equal(490, Convert.ToInt32(GameServerHost.Account.Get("cash")));

				// The DP shop's first card recharges the DP from the saved DP.
				Commands.Call("UIMainTopInfoMgr", "OnClicked_ShopDP", new string[0]);
				Wait(1);
				Commands.Call("MainSceneMgr/aGoPanels[13]/goGrid/ShopListObj000_1", "OnClicked_Button", new string[0]);
				Wait(2);
				// save_dp falling to 0 shows the recharge used up the whole saved DP.
				Assert.Equal("50/21", Label("UIMainTopInfoMgr/labelDPPoint"));
				Assert.Equal(0, Convert.ToInt32(GameServerHost.Account.Get("save_dp")));
			});
		}

		[Fact]
		public void ShopRealMoneyPurchaseGoesToBillingWhichAnswersUnpaid()
		{
			FromStart("billing", () =>
			{
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Shop", new string[0]);
				Wait(1);
				Commands.Call("MainSceneMgr/aGoPanels[13]/goGrid/ShopListObj000_1", "OnClicked_Button", new string[0]);
				Wait(1);
				// The age check comes first: "20 or older", confirmed.
				Commands.Click("SystemMsgMgr/prefSystemMsgCheckAge(Clone)/goButtonC");
				Wait(1);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Wait(1);
				// The buy is confirmed only after the age check and its message are cleared;
				// billing then answers with the failure title and text, and the jewels stay at 500
				// in both the game and the account.
				Commands.Click("MainSceneMgr/aGoPanels[13]/scriptShopMessageMgr/btnModeBuy_Ok");
				Wait(2);

				Assert.Equal("결제 실패", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelTitle"));
				Assert.Equal("결제가 완료되지 않았습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Assert.Equal(500, (int)P3GameMgr.Instance.iJewel);
				Assert.Equal(500, Convert.ToInt32(GameServerHost.Account.Get("cash")));
			});
		}

		[Fact]
		public void LetterBoxListsTakesOneThenAllAndSaysWhenNothingIsLeft()
		{
			FromStart("letters", () =>
			{
				const string result = "MainSceneMgr/aGoPanels[15]/scriptSystemMessagePanelMgr/scriptSystemMsgRecvLetterResultMgr/labelMessage";
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "LetterBox" });
				Wait(2);
				int letters = GameServerHost.Account.Posts.Count;
				// At least three letters are needed so that taking one still leaves letters for
				// the take-all to receive.
				Assert.True(letters >= 3);
				Assert.Equal(letters, P3GameMgr.Instance.letterBoxMgr.dicLetters.Count);

				// Taking the first letter removes it from the account, so the take-all below
				// reports one fewer than the starting count.
				Commands.Call("MainSceneMgr/aGoPanels[15]", "RecvFirstLetter", new string[0]);
				Wait(2);
				Assert.Equal("1개의 편지를 받았습니다.", Label(result));
				Assert.Equal(letters - 1, GameServerHost.Account.Posts.Count);

				Commands.Call("MainSceneMgr/aGoPanels[15]", "OnClicked_RecvAll", new string[0]);
				Wait(2);
				Assert.Equal((letters - 1) + "개의 편지를 받았습니다.", Label(result));
				// The gold label has thousands separators, so the account's gold is formatted with
				// N0 before comparing: 10500 would read 10,500.
				Assert.Equal(string.Format("{0:N0}", GameServerHost.Account.Get("gold")), Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal("550", Label("UIMainTopInfoMgr/labelJewel"));
				Assert.Empty(GameServerHost.Account.Posts);

				// A second take-all with no letters left shows the system message instead of the
				// result label.
				Commands.Call("MainSceneMgr/aGoPanels[15]", "OnClicked_RecvAll", new string[0]);
				Wait(2);
				Assert.Equal("모두 받기로 받을 수 있는 편지가 없습니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			});
		}

		[Fact]
		public void QuestsListedAFinishedOneIsCompletedAndItsRewardTaken()
		{
			FromStart("quests", () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "Quest" });
				Wait(1);
				// After the list is toggled open and two seconds pass, quest 1 must be complete
				// and quest 2 still open.
				Commands.Call("MainSceneMgr/aGoPanels[16]", "OnClicked_ToggleOpen", new string[0]);
				Wait(2);
				// The login quest's goal is met: the server is told and the game shows it complete.
				Assert.Equal(eQuestState.Complete, P3GameMgr.Instance.questMgr.GetQuestByQuestID(1).state);
				Assert.Equal(eQuestState.Open, P3GameMgr.Instance.questMgr.GetQuestByQuestID(2).state);

				// The toggle is called again before take-all; gold reaching 10,500 both on screen
				// and in the account shows the reward was paid.
				Commands.Call("MainSceneMgr/aGoPanels[16]", "OnClicked_ToggleOpen", new string[0]);
				Commands.Call("MainSceneMgr/aGoPanels[16]", "OnClicked_RewardAllRecv", new string[0]);
				Wait(2);
				Assert.Equal(eQuestState.RewardComplete, P3GameMgr.Instance.questMgr.GetQuestByQuestID(1).state);
				Assert.Equal("10,500", Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal(10500, Convert.ToInt32(GameServerHost.Account.Get("gold")));
			});
		}
	}
}
