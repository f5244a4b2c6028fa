/*
 * Drives the friend, option, alarm, event, cheat, help and device-change panels from a returning
 * player's main scene. Most steps are text lines for the Commands runner ("call path method args",
 * "click path", "type path text"). Each line is followed by half a game second, so the loopback
 * server's answer is applied before the next label is read. Every test uses a save folder of its
 * own, and some change the server account first through FromStart's before. The options tests use
 * Restart to see what survives a new start with the saved data kept. Results are checked in the
 * game's labels and in GameServerHost.Account.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class FriendOptionTests
	{
		const string Friend = "MainSceneMgr/aGoPanels[17]";
		/// <summary>
		/// Row paths end in "item index:" so that a row number can be appended, as in FriendList +
		/// "0/labelName" for the first friend row.
		/// </summary>
		const string FriendList = Friend + "/scriptPanelFriendTabFriendListMgr/scriptUIFriendListMgr/scriptScrollView/item index:";
		const string AddReqList = Friend + "/scriptPanelFriendTabFriendAddMgr/scriptUIFriendAddlListMgr_FriendAddReq/scriptScrollView/item index:";
		const string SearchList = Friend + "/scriptPanelFriendTabFriendAddMgr/scriptUIFriendAddlListMgr_FriendSearch/scriptScrollView/item index:";

		/// <summary>Frames for the given seconds of the game's time, so that sent requests are answered.</summary>
		static void Wait(double seconds)
		{
			Pump(() => false, seconds);
		}

		/// <summary>
		/// Runs one command line, then waits for its answer.
		/// </summary>
		static void Run(string line)
		{
			// A new Commands runner parses each line; the half second after it lets any request
			// the line sent be answered before the caller reads labels.
			new Commands().Run(line);
			Wait(0.5);
		}

		[Fact]
		public void FriendPanelListsTheFriendsFromTheServer()
		{
			FromStart("friends", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				// The server account starts with two friends: Aria is listed first, and row 1 is a
				// friend at level 8.
				Assert.Equal("2/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelFriendCount"));
				Assert.Equal("Aria", Label(FriendList + "0/labelName"));
				Assert.Equal("Lv 8", Label(FriendList + "1/scriptFriendIconMgr/labelLevel"));
			});
		}

		[Fact]
		public void FriendRowNamesTheLeagueOfTheFriendsPvPScore()
		{
			FromStart("friendleague", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				Assert.Equal("2000", Label(FriendList + "0/labelPVPScore"));
				Assert.Equal("골드 Ⅰ", Label(FriendList + "0/labelPVPLeagueGrade"));
			}, account =>
			{
				// The first friend's league, grade and PvP score are changed on the server before
				// the login, so the row's league label is derived from these values.
				account.Friends[0]["pvp_league"] = (int)dralelor.ePvPLeague.GOLD;
				account.Friends[0]["pvp_league_grade"] = 1;
				account.Friends[0]["pvp_rs"] = 2000;
			});
		}

		[Fact]
		public void SendingStaminaToAFriendCountsTheDaysGifts()
		{
			FromStart("senddp", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				// Sending stamina to row 0 raises the day's sent count to 1 on the panel and sets
				// a non-zero send time on that friend's row on the server.
				Run("call " + FriendList + "0 OnClicked_SendDP");
				Assert.Equal("1/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelSendDPCount"));
				Assert.NotEqual(0L, (long)GameServerHost.Account.Friends[0]["lastest_dp_send_time"]);
			});
		}

		[Fact]
		public void DeletingAFriendAsksAndRemovesTheFriend()
		{
			FromStart("unfriend", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				// Row 1 is Bran. Removal first asks in a confirmation message, and the friend
				// count drops to 1 after its OK is clicked.
				Run("call " + FriendList + "1 OnClicked_RemoveFriend");
				Assert.Equal("Bran님을 친구목록에서 삭제하시겠습니까?", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Run("click SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.Equal("1/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelFriendCount"));
				Assert.Equal(new[] { "Aria" }, GameServerHost.Account.Friends.Select(row => (string)row["nick"]));
			});
		}

		[Fact]
		public void AcceptingARequestMakesAFriend()
		{
			FromStart("accept", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				// TabButton2 opens the add tab, whose request list shows Cyra in row 0.
				Run("call " + Friend + " OnClicked_TabButton2");
				Assert.Equal("Cyra", Label(AddReqList + "0/labelName"));
				Run("call " + AddReqList + "0 OnClicked_Accept");
				Assert.Equal("0/30", Label(Friend + "/scriptPanelFriendTabFriendAddMgr/labelFriendAddReqCount"));
				// After the accept, TabButton1 goes back to the friend list, where Cyra is added
				// as the third row (row 2).
				Run("call " + Friend + " OnClicked_TabButton1");
				Assert.Equal("3/30", Label(Friend + "/scriptPanelFriendTabFriendListMgr/labelFriendCount"));
				Assert.Equal("Cyra", Label(FriendList + "2/labelName"));
			});
		}

		[Fact]
		public void RejectingARequestAsksAndDropsIt()
		{
			FromStart("reject", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				Run("call " + Friend + " OnClicked_TabButton2");
				// Rejecting asks first; after OK both the panel's request count and the server
				// account's request list are empty.
				Run("call " + AddReqList + "0 OnClicked_Remove");
				Assert.Equal("Cyra님의 친구요청을 삭제하시겠습니까?", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Run("click SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.Equal("0/30", Label(Friend + "/scriptPanelFriendTabFriendAddMgr/labelFriendAddReqCount"));
				Assert.Empty(GameServerHost.Account.FriendRequests);
			});
		}

		[Fact]
		public void FindingAPlayerByNameAndAskingToBeFriends()
		{
			FromStart("search", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				Run("call " + Friend + " OnClicked_TabButton2");
				// The name box is empty: the game refuses the search.
				Run("call " + Friend + " OnClicked_SearchFriend");
				Assert.Equal("입력한 친구이름이 너무 짧거나 잘못되었습니다. 다시 입력해주세요.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				// The refusal message is closed with its close button before the real search.
				Run("click SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");
				// OnSubmit_SearchFriendNick takes the name as its argument; searching "dor" must
				// list Dorin and no second row.
				Run("call " + Friend + " OnSubmit_SearchFriendNick dor");
				Assert.Equal("Dorin", Label(SearchList + "0/labelName"));
				Assert.Null(Commands.Find(SearchList + "1"));
				Run("call " + SearchList + "0 OnClicked_Request");
				// The request is checked on the server account: after it, Dorin is no longer among
				// the account's other users.
				Assert.DoesNotContain(GameServerHost.Account.OtherUsers, row => (string)row["nick"] == "Dorin");
			});
		}

		[Fact]
		public void OptionsAreSavedAndReadBackOnTheNextStart()
		{
			FromStart("options", () =>
			{
				const string Option = "MainSceneMgr/aGoPanels[20]";
				Run("call MainSceneMgr ProcMenuButton Option");
				// Background music starts switched on.
				Assert.True(Commands.Find(Option + "/toggleBGM_ON").GetComponent<UIToggle>().value);
				// Each option is changed in two steps: the click moves the toggle, and the call
				// runs the panel's handler for that choice.
				Run("click " + Option + "/toggleBGM_OFF");
				Run("call " + Option + " OnClicked_BGM_OFF");
				Run("click " + Option + "/toggleSound_OFF");
				Run("call " + Option + " OnClicked_Sound_OFF");

				// Restart rebuilds the game with its saved data kept, so the toggles read
				// afterwards come from what the handlers saved.
				Restart();
				Run("call MainSceneMgr ProcMenuButton Option");
				Assert.True(Commands.Find(Option + "/toggleBGM_OFF").GetComponent<UIToggle>().value);
				Assert.False(Commands.Find(Option + "/toggleBGM_ON").GetComponent<UIToggle>().value);
				Assert.True(Commands.Find(Option + "/toggleSound_OFF").GetComponent<UIToggle>().value);
				// The music player itself is off after the restart, not only its toggle.
				Assert.False(P3MusicPlayer.Instance.IsOn());
			});
		}

		[Fact]
		public void AlarmOptionIsSavedAndReadBackOnTheNextStart()
		{
			FromStart("alarm", () =>
			{
				const string Alarm = "MainSceneMgr/aGoPanels[21]";
				Run("call MainSceneMgr ProcMenuButton Alarm");
				// Only the DP alarm is turned off; after the restart the BP alarm is checked to be
				// still on.
				Run("click " + Alarm + "/toggleAlarm_DP_OFF");
				Run("call " + Alarm + " OnClicked_Alarm_DP_OFF");

				Restart();
				Run("call MainSceneMgr ProcMenuButton Alarm");
				Assert.True(Commands.Find(Alarm + "/toggleAlarm_DP_OFF").GetComponent<UIToggle>().value);
				Assert.False(Commands.Find(Alarm + "/toggleAlarm_DP_ON").GetComponent<UIToggle>().value);
				Assert.True(Commands.Find(Alarm + "/toggleAlarm_BP_ON").GetComponent<UIToggle>().value);
			});
		}

		[Fact]
		public void TheEventsOfTheServerAreListedAfterTheLogin()
		{
			FromStart("events", () =>
			{
				Assert.Equal("Event Tower", Label("MainSceneMgr/scriptUIEventMgr/scriptScrollView/scriptGridEvent/Event000/labelTitle"));
				Assert.Equal("Event Shop", Label("MainSceneMgr/scriptUIEventMgr/scriptScrollView/scriptGridEvent/Event001/labelTitle"));
				Assert.Equal("Event Tower", Label("MainSceneMgr/scriptUIEventMgr/lableEventName"));
				// The event use panel shows the noticed event, the first one.
				Assert.Equal("5", Label("MainSceneMgr/scriptUIEventUseMgr/Event000/labelBattleCount"));
				Assert.Equal(1L, (long)P3GlobalDatas._currNoticeEvent);
			});
		}

		[Fact]
		public void TheNoticedEventOpensTheEventTowerWithItsFloors()
		{
			FromStart("eventtower", () =>
			{
				// OnClicked_GoEvent opens the noticed event's tower; one second of frames lets its
				// floor list arrive before floor 1's label is read.
				Run("call MainSceneMgr OnClicked_GoEvent");
				Wait(1);
				Assert.Equal("1", Label("MainSceneMgr/aGoPanels[33]/FloorObj001_001/labelFloorIndex"));
				Assert.True(P3GameMgr.Instance.eventDungeonMgr.IsReceviedEventFloorList());
			});
		}

		[Fact]
		public void TheCheatPanelSendsACheatAndShowsTheNewAmount()
		{
			FromStart("cheat", () =>
			{
				Run("call MainSceneMgr OnClicked_MenuButton_Cheat");
				// The cheat panel's first button is labelled gold +10000; pressing goldPlus takes
				// gold from 10,000 to 20,000, as the message, the top bar and the server account
				// all show.
				Assert.Equal("골드 +10000", Label("MainSceneMgr/aGoPanels[39]/buttonCheat(Clone)"));
				Run("call MainSceneMgr/aGoPanels[39] goldPlus");
				Assert.Equal("골드의 값이 변경되었습니다.\n\n현재 : 20000", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				Assert.Equal("20,000", Label("UIMainTopInfoMgr/labelGold"));
				Assert.Equal(20000L, Convert.ToInt64(GameServerHost.Account.Get("gold")));
			});
		}

		[Fact]
		public void VisitingAFriendsRoomShowsTheFriendAndAHeroOfTheFriendsParty()
		{
			FromStart("visit", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Friend");
				// Visiting row 0 (Aria) switches the room's top info and party list to the
				// friend's. Hero slot 2 of party 1 is 리안, and clicking it opens that hero's info.
				Run("call " + FriendList + "0 OnClicked_VisitFriendRoom");
				Wait(1);
				Assert.Equal("Aria", Label("UIMainRoomTopInfoMgr/labelUserNickName"));
				Assert.Equal("Lv 12", Label("UIMainRoomTopInfoMgr/labelUserLevel"));
				Assert.Equal(3, P3GlobalDatas.currSelectedFriend.partyListMgr.iPartyCount);
				Assert.Equal("리안", Label("MainSceneMgr/aGoPanels[1]/scriptUIScrollPanel/goPartyListGrid/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[2]/labelName"));
				Run("click MainSceneMgr/aGoPanels[1]/scriptUIScrollPanel/goPartyListGrid/aScriptUIMainPartyListObjMgr[1]/aScriptUIMainRoomHeroMgrs[2]");
				Assert.Equal("리안", Label("SystemMsgMgr/prefSystemMsgHeroInfo(Clone)/scriptHeroInfoMgr/labelHeroName"));
			});
		}

		[Fact]
		public void AFriendsRoomShowsOnlyTheFriendsPartiesAndTheOwnComeBackAfter()
		{
			const string Party5 = "MainSceneMgr/aGoPanels[1]/scriptUIScrollPanel/goPartyListGrid/aScriptUIMainPartyListObjMgr[5]/labelPartyName";
			FromStart("visit-parties", () =>
			{
				Assert.Equal("MyParty", Label(Party5));
				Run("call MainSceneMgr ProcMenuButton Friend");
				Run("call " + FriendList + "0 OnClicked_VisitFriendRoom");
				Wait(1);
				// The friend has three parties: the player's fifth is not shown among them.
				Assert.Equal(3, P3GlobalDatas.currSelectedFriend.partyListMgr.iPartyCount);
				// Label gives null when no active object stands at the path, so the player's fifth
				// party row is gone while the friend's three parties are shown.
				Assert.Null(Label(Party5));
				// The exit handler leaves the friend's room, and after a second the player's own
				// fifth party is back.
				Run("call MainSceneMgr/aGoPanels[18] OnClicked_Exit");
				Wait(1);
				Assert.Equal("MyParty", Label(Party5));
			});
		}

		[Fact]
		public void HelpShowsTheJewelsOfTheAccount()
		{
			FromStart("help", () =>
			{
				Run("call MainSceneMgr ProcMenuButton Help");
				// Tab2 of the help panel shows the jewel breakdown: 0 paid and 500 free.
				Run("call MainSceneMgr/aGoPanels[22] OnClicked_Tab2");
				Assert.Equal("다이아 내역 확인", Label("MainSceneMgr/aGoPanels[23]/labelTitle"));
				Assert.Equal("유료 보석 0개\n무료 보석 500개\n\n보석은 무료보석 부터 사용됩니다.", Label("MainSceneMgr/aGoPanels[23]/labelHelpInfo"));
			});
		}

		[Fact]
		public void DeviceChangeChecksThePasswordAndSendsTheRequest()
		{
			FromStart("device", () =>
			{
				const string Device = "MainSceneMgr/aGoPanels[37]";
				System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
				Action<string> serverLog = GameServerHost.Log;
				// Server log lines are collected for the check, and the original logger is
				// restored in finally even when an assertion fails. The lock keeps the list
				// consistent between the server writing lines and the test reading them.
				GameServerHost.Log = line => { lock (log) log.Add(line); };
				try
				{
					Run("call MainSceneMgr ProcMenuButton Option");
					Run("call MainSceneMgr/aGoPanels[20] OnClicked_DeviceChange");
					// The first press comes before anything is typed into the password boxes and
					// must be refused.
					Run("call " + Device + " OnClicked_DeviceChange");
					Assert.Equal("입력된 정보가 정확하지 않습니다.입력 정보를 확인해 주세요.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
					Run("click SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");
					Run("type " + Device + "/InputPassword abcd1234");
					Run("type " + Device + "/InputPasswordCheck abcd1234");
					Run("call " + Device + " OnClicked_DeviceChange");
					// Success is judged from the server log: a line naming the device-change
					// request and its response must appear.
					lock (log) Assert.Contains(log, line => line.StartsWith("REQ_CHANGE_DEVICE_START -> RES_CHANGE_DEVICE_START"));
				}
				finally
				{
					GameServerHost.Log = serverLog;
				}
			});
		}
	}
}
