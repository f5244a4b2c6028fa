using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class AchievementTests
	{
		const string ChapterReward = "MainSceneMgr/aGoPanels[3]/FloorObj999_ChapterClearReward";

		[Fact]
		public void TheChaptersLastFloorClearedItsRewardIsReadyOnTheTowerAndTakenForItsGold()
		{
			FromStart("chapter", () => {
				EnterFloor(4);
				BeatKeyMonster();
				Assert.True(Pump(() => P3GlobalBattleDatas._puzzlelogic.currentfloor == 5, 10));
				Commands.Call(Commands.PathOf(P3GlobalBattleDatas._puzzleController._puzzleview.gameObject), "OnClicked_GetReward", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));

				// Back on the tower, the chapter's clear (the server's achievement group, synced) has its reward ready.
				Assert.True(Pump(() => GameObject.Find(ChapterReward) != null && GameObject.Find(ChapterReward).GetComponent<UIMapFloorMgr>().spriteChapterClearRewardReady.gameObject.activeSelf, 30));
				UIMapFloorMgr chapter = GameObject.Find(ChapterReward).GetComponent<UIMapFloorMgr>();
				Assert.Equal("시작의 숲 클리어", chapter.labelChapterClearReward.text);
				int gold = P3GameMgr.Instance.iGold;

				// Its touch and the reward message's OK: the reward is taken, its gold shown, the icon marked received.
				Commands.Click(ChapterReward + "/scriptUIFloorMissionIconMgr_ChapterClearReward");
				Commands.Call("MainSceneMgr/aGoPanels[3]", "OnClicked_ChapterClearRewardOk", new string[0]);
				Assert.True(Pump(() => chapter.spriteChapterClearRewardReceived.gameObject.activeSelf, 10));
				Assert.Equal(string.Format("{0:#,0}", gold + 1000), Label("UIMainTopInfoMgr/labelGold"));
			}, account => {
				// Floors 1 to 3 of the first chapter cleared before: its last floor, 4, is fought.
				account.Floors[2]["is_clear"] = true;
				account.AddFloor(4, false);
				account.Set("max_floor", 4);
				account.Set("lastest_floor", 4);
			});
		}
	}
}
