using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class TowerTests
	{
		const string Reward = "PuzzleUI/PuzzleCamera/PuzzleController/_puzzlelogic/reward_item_mgr/go_UIReward";

		[Fact]
		public void FloorOneLaysItsMapAndItsKeyMonsterLeadsToTheFloorsResult()
		{
			FromStart("floor1", () => {
				EnterFloor(1);
				PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;
				// Floor 1 lays map 2 (the tutorial's floor), whose leader, the key monster, stands on block 28.
				Assert.Equal(2, P3GlobalBattleDatas.iMapFormIndex);
				Assert.Equal(28, logic.DoorPos);
				BeatKeyMonster();
				Assert.Equal("1", Label(Reward + "/labelFloorTitle"));
			});
		}

		[Fact]
		public void TheTutorialsFloorLoadsAndItsFirstStepWalksToTheMarkedTile()
		{
			FromTutorialStep("tutorial", 0, () => {
				Assert.True(Pump(() => PanelTutorialMgr.currTutorialType == eTutorialType.InputUserNickName, 10));
				Commands.Type("MainSceneMgr/scriptUIInputUserNicknameMgr/inputUserNickname", "Hero1");
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonOK");
				Assert.True(Pump(() => PanelTutorialMgr.currTutorialType == eTutorialType.Scenario1_Clear, 10));
				Touch(() => Application.loadedLevelName == "DungeonTacticsScene");

				// The puzzle tutorial's floor (map 2) loads; its first step marks the tile with the question mark, 37.
				Assert.True(Pump(() => PuzzleTutorialMgr.Instance.currTutorialType == ePuzzleTutorialType.Scenario1_Enter, 30));
				PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;
				Assert.Equal(36, logic.naviPos);
				Touch(() => logic.naviPos == 37);
			});
		}

		[Fact]
		public void AFloorsPrologueFromTheServersScenarioProgressPlaysOnItsFirstEntry()
		{
			FromStart("prologue", () => {
				EnterFloor(3);
				// The scenario's title card names the floor's row of the Dungeon table.
				Assert.True(Pump(() => P3AdvEngineMgr.IsPlaying && P3AdvEngineMgr.Instance.textScenarioName.text == "제 3 화\n숲 3", 15));
				Assert.True(Pump(() => !P3AdvEngineMgr.IsPlaying, 30));
				Assert.Equal(3, P3GameMgr.Instance.iLastScenarioPrologue);
			});
		}

		/// <summary>The player touches the tutorial's highlighted box until the step is done.</summary>
		static void Touch(Func<bool> done)
		{
			for (int i = 0; i < 30 && !done(); i++)
			{
				Commands.Call("SystemMsgMgr/_PanelTutorial", "OnClicked_SelectBox1", new string[0]);
				Pump(() => done(), 2);
			}
			Assert.True(done());
		}
	}
}
