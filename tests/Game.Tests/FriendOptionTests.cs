using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FriendOptionTests : IDisposable
	{
		const string Friend = "MainSceneMgr/aGoPanels[17]";
		const string FriendList = Friend + "/scriptPanelFriendTabFriendListMgr/scriptUIFriendListMgr/scriptScrollView/item index:";
		const string AddReqList = Friend + "/scriptPanelFriendTabFriendAddMgr/scriptUIFriendAddlListMgr_FriendAddReq/scriptScrollView/item index:";
		const string SearchList = Friend + "/scriptPanelFriendTabFriendAddMgr/scriptUIFriendAddlListMgr_FriendSearch/scriptScrollView/item index:";

		/// <summary>Runs frames until the condition holds, giving the loopback servers real time.</summary>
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

		/// <summary>Frames for about the given real time, so that sent requests are answered.</summary>
		static void Wait(double seconds)
		{
			Pump(() => false, seconds);
		}

		/// <summary>From the start to the main scene, confirming the data download on a first run.</summary>
		public FriendOptionTests()
		{
			Engine.Reset();
			Engine.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p3game-tests-" + Guid.NewGuid().ToString("N"));
			// A new run of the game: its data forgotten, its list item pool made anew (the earlier one is gone).
			P3GameMgr.ResetInstance();
			Assert.NotNull(P3PrefabMemoryPoolMgr.Instance);
			Program.StartServer();
			GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
			Scenes.Install();
			Engine.LoadScene("SplashScene");
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New" || (PanelBorderMgr.Instance != null && PanelBorderMgr.Instance.goMessage.activeSelf), 20));
			if (Application.loadedLevelName != "MainScene_New")
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
			Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
			Wait(1);
		}

		public void Dispose()
		{
			PatchServer.Stop();
			GameServerHost.Stop();
		}

		static void Run(string line)
		{
			new Commands().Run(line);
			Wait(0.5);
		}

		static string Label(string path)
		{
			GameObject go = Commands.Find(path);
			return go == null ? null : go.GetComponent<UILabel>().text;
		}

		[Fact]
		public void FriendPanelListsTheFriendsFromTheServer()
		{
			Run("call MainSceneMgr ProcMenuButton Friend");
			Assert.Equal("2/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelFriendCount"));
			Assert.Equal("Aria", Label(FriendList + "0/labelName"));
			Assert.Equal("Lv 8", Label(FriendList + "1/scriptFriendIconMgr/labelLevel"));
		}

		[Fact]
		public void SendingStaminaToAFriendCountsTheDaysGifts()
		{
			Run("call MainSceneMgr ProcMenuButton Friend");
			Run("call " + FriendList + "0 OnClicked_SendDP");
			Assert.Equal("1/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelSendDPCount"));
			Assert.NotEqual(0L, (long)GameServerHost.Account.Friends[0]["lastest_dp_send_time"]);
		}

		[Fact]
		public void DeletingAFriendAsksAndRemovesTheFriend()
		{
			Run("call MainSceneMgr ProcMenuButton Friend");
			Run("call " + FriendList + "1 OnClicked_RemoveFriend");
			Assert.Equal("Bran님을 친구목록에서 삭제하시겠습니까?", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			Run("click SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
			Assert.Equal("1/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelFriendCount"));
			Assert.Equal(new[] { "Aria" }, GameServerHost.Account.Friends.Select(row => (string)row["nick"]));
		}

		[Fact]
		public void AcceptingARequestMakesAFriend()
		{
			Run("call MainSceneMgr ProcMenuButton Friend");
			Run("call " + Friend + " OnClicked_TabButton2");
			Assert.Equal("Cyra", Label(AddReqList + "0/labelName"));
			Run("call " + AddReqList + "0 OnClicked_Accept");
			Assert.Equal("0/30", Label(Friend + "/scriptPanelFriendTabFriendAddMgr/labelFriendAddReqCount"));
			Run("call " + Friend + " OnClicked_TabButton1");
			Assert.Equal("3/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelFriendCount"));
			Assert.Equal("Cyra", Label(FriendList + "2/labelName"));
		}

		[Fact]
		public void RejectingARequestAsksAndDropsIt()
		{
			Run("call MainSceneMgr ProcMenuButton Friend");
			Run("call " + Friend + " OnClicked_TabButton2");
			Run("call " + AddReqList + "0 OnClicked_Remove");
			Assert.Equal("Cyra님의 친구요청을 삭제하시겠습니까?", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			Run("click SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
			Assert.Equal("0/30", Label(Friend + "/scriptPanelFriendTabFriendAddMgr/labelFriendAddReqCount"));
			Assert.Empty(GameServerHost.Account.FriendRequests);
		}

		[Fact]
		public void FindingAPlayerByNameAndAskingToBeFriends()
		{
			Run("call MainSceneMgr ProcMenuButton Friend");
			Run("call " + Friend + " OnClicked_TabButton2");
			// The name box is empty: the game refuses the search.
			Run("call " + Friend + " OnClicked_SearchFriend");
			Assert.Equal("입력한 친구이름이 너무 짧거나 잘못되었습니다. 다시 입력해주세요.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
			Run("click SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");
			Run("call " + Friend + " OnSubmit_SearchFriendNick dor");
			Assert.Equal("Dorin", Label(SearchList + "0/labelName"));
			Assert.Null(Commands.Find(SearchList + "1"));
			Run("call " + SearchList + "0 OnClicked_Request");
			Assert.DoesNotContain(GameServerHost.Account.OtherUsers, row => (string)row["nick"] == "Dorin");
		}
	}
}
