/*
 * Each test drives the game through the tower, the dungeon board, its battles and the floor's
 * result, pumping frames until the expected state appears. Most tests go through FromStart and
 * EnterFloor(3), then touch blocks whose indices, monster HP, box id and reward amounts come from
 * DungeonChanges, so these assertions change when those values do. Every run gets its own folder
 * name, so its saved data starts empty. Each assertion that waits also orders the steps: the next
 * touch or call is only made once the game has reached the state the previous one led to.
 */
using System;
using System.Diagnostics;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class DungeonTests
	{
		[Fact]
		public void TowerListsTheFloorsAndTheChosenFloorsBattleReadyLoadsTheDungeonScene()
		{
			FromStart("floors", () => {
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Tower", new string[0]);
				// Both the floor object and the received floor list are awaited. The next pump's
				// condition is always false, so it simply runs three seconds of frames before the
				// label is read.
				Assert.True(Pump(() => GameObject.Find("FloorObj003_003") != null && P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList, 10));
				Pump(() => false, 3);
				Assert.Equal("[c]숲 3[/c]", GameObject.Find("FloorObj003_003").transform.Find("labelFloorName").GetComponent<UILabel>().text);

				// Commands.Call passes its arguments as strings, so the floor number is given as
				// "1".
				Commands.Call("MainSceneMgr/aGoPanels[3]", "OnClicked_Floor", new[] { "1" });
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.BattleReady, 5));
				GameObject ready = P3GlobalDatas.scriptMainSceneMgr.aGoPanels[(int)eMainMode.BattleReady];
				Assert.Equal("숲 1", ready.transform.Find("labelTitle").GetComponent<UILabel>().text);
				// The party's total HP, summed over the members; empty (null) slots are skipped.
				// For example, members with 120 and 80 HP make the label read "250" only if a
				// third has 50.
				int partyHp = 0;
				foreach (P3Character member in P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers)
					if (member != null)
						partyHp += member.GetCurrentTotalCombatStat(eCombatStatType.HP);
				Assert.True(partyHp > 0);
				Assert.Equal(partyHp.ToString(), ready.transform.Find("aLabelPartyStat[1]").GetComponent<UILabel>().text);

				// Its result is not asserted: the click below is made once input is allowed or
				// five seconds have passed.
				Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
				Commands.Call("MainSceneMgr/aGoPanels[" + (int)eMainMode.BattleReady + "]", "OnClicked_BattleGo", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "DungeonTacticsScene", 10));
			});
		}

		[Fact]
		public void ASwappedInLeaderIsThePartysOnlyMemberWhoseColliderIsOn()
		{
			// InHost without the login: the GameMain scene is loaded directly by the command, and
			// one second of frames lets it build its players.
			InHost("swapleader", () => {
				new Commands().Run("load GameMain");
				Pump(() => false, 1);
				Transform players = Commands.Find("GameMain/PlayersRoot").transform;
				GameObject third = players.GetChild(2).gameObject;

				// A party button puts the third member in the lead: the old leader's collider goes off.
				Commands.Call("GameMain/PlayersRoot", "SwapPlayer", new[] { "2" });
				// Only enabled colliders are kept, so the equality holds only if exactly one is on
				// and it belongs to the third child, index 2, the one passed to SwapPlayer.
				BoxCollider[] on = Array.FindAll(players.GetComponentsInChildren<BoxCollider>(), c => c.enabled);
				Assert.Equal(new[] { third }, Array.ConvertAll(on, c => c.gameObject));
			});
		}

		[Fact]
		public void ATouchOnAClosedTileNextToTheHeroOpensItWalksThereAndSpendsAStep()
		{
			FromStart("tile", () => {
				EnterFloor(3);
				PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;
				// The block one index past the hero's position, asserted to be a closed tile
				// before it is touched.
				BlockInterface next = logic.GetBlock(logic.naviPos + 1);
				Assert.True(next.IsTile());

				Commands.Click(Commands.PathOf(next.gameObject));
				// Waiting for the view to stop running as well keeps the step counter from being
				// read mid-walk.
				Assert.True(Pump(() => logic.naviPos == next.blockindex && !P3GlobalBattleDatas._puzzleController._puzzleview.IsRunning(), 30));
				Assert.True(next.IsOpenTile());
				// The floor starts with 30 moves; one step leaves "29".
				Assert.Equal("29", logic.goPanel_UI_Battle_Bottom.GetComponent<PanelUIBattleBottomMgr>().moveCounterLabel.text);
			});
		}

		[Fact]
		public void TheBoxTheServerPutsOnTheMapIsPickedUpForTheFloorsResult()
		{
			FromStart("box", () => {
				EnterFloor(3);
				PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;
				BlockInterface box = logic.GetBlock(DungeonChanges.BoxBlock);
				Assert.Equal((int)BlockState.CHEST, box.itemlayer);

				// The hero steps onto the box: it is taken (its id kept for the result request) and a step is spent.
				Commands.Click(Commands.PathOf(box.gameObject));
				Assert.True(Pump(() => logic.gain_item_mgr.listBox.Count == 1 && !P3GlobalBattleDatas._puzzleController._puzzleview.IsRunning(), 30));
				// The taken box's id is the only entry the result request will carry.
				Assert.Equal(new object[] { DungeonChanges.BoxId }, logic.gain_item_mgr.GetChestList().ToArray());
				Assert.Equal("29", logic.goPanel_UI_Battle_Bottom.GetComponent<PanelUIBattleBottomMgr>().moveCounterLabel.text);
			});
		}

		[Fact]
		public void ALostBattleOffersRevivalWhichCostsAJewelOrSaysTheJewelsAreShort()
		{
			FromStart("lost", () => {
				EnterFloor(3);
				PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;

				// The server stand-in's strong monster: the party falls and the defeat is shown.
				Commands.Click(Commands.PathOf(logic.GetBlock(DungeonChanges.MonsterBlocks[1]).gameObject));
				// The same reward manager shows the defeat; its defeat-only root becoming active
				// marks the lost battle.
				UIBattleRewardMgr reward = logic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
				Assert.True(Pump(() => reward.goDefeatOnlyRoot.activeInHierarchy, 60));

				// Without jewels the revival's cost check refuses.
				int jewels = P3GameMgr.Instance.iJewel;
				// The jewels are kept and set to zero, so the first revival request fails the cost
				// check; they are put back before the second.
				P3GameMgr.Instance.iJewel = 0;
				Commands.Call("NewBattleManager", "ReqRevival", new string[0]);
				Assert.Equal("보석이 부족합니다.", Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full"));
				// The message is closed so that the label awaited next can only come from the
				// second request.
				Commands.Call("NewBattleManager", "CloseMessageBox", new string[0]);

				// With them the server takes one (Revival) and the party stands again.
				P3GameMgr.Instance.iJewel = jewels;
				Commands.Call("NewBattleManager", "ReqRevival", new string[0]);
				Assert.True(Pump(() => Label("SystemMsgMgr/prefSystemMessage(Clone)/labelMessage_Full") == "이어하기를 시작합니다.", 10));
				// The server's reply took away exactly the continue cost.
				Assert.Equal(jewels - P3Constant.JEWEL_COUNT_FOR_BATTLE_CONTINUE, (int)P3GameMgr.Instance.iJewel);
				Commands.Click("SystemMsgMgr/prefSystemMessage(Clone)/groupButtons/buttonClose");
				// After the revival every non-null member is alive again.
				Assert.Equal(Array.FindAll(P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers, m => m != null).Length, NewBattleManager.Instance.m_CharsLiveList.Count);
			});
		}

		[Fact]
		public void TheKeyMonsterBeatenTheDoorLeadsToTheFloorsResultItsRewardsAndTheWayOn()
		{
			FromStart("result", () => {
				EnterFloor(3);
				PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;
				// Gold and the member count are read before the box and the fight change them.
				int gold = P3GameMgr.Instance.iGold;
				int members = Array.FindAll(P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers, m => m != null).Length;

				// The box is taken on the way; the key monster falls, the party walks through its door and the floor's result is shown.
				Commands.Click(Commands.PathOf(logic.GetBlock(DungeonChanges.BoxBlock).gameObject));
				Assert.True(Pump(() => logic.gain_item_mgr.listBox.Count == 1 && !P3GlobalBattleDatas._puzzleController._puzzleview.IsRunning(), 30));
				// The door sits on the first monster's block, so BeatKeyMonster fights that
				// monster.
				Assert.Equal(DungeonChanges.MonsterBlocks[0], logic.DoorPos);
				UIBattleRewardMgr reward = BeatKeyMonster();
				// The hero XP line is the per-hero reward times the members: with 3 members and 20
				// each it reads "XP +60".
				Assert.Equal("XP +" + DungeonChanges.RewardHeroExp * members, reward.label_total_exp.text);
				Assert.Equal(3, (int)P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal]);

				// The server took the way up (DungeonFloorUp); the next dungeon leads back to the main scene with the floor's and the box's gold.
				Assert.True(Pump(() => logic.currentfloor == 4, 10));
				Commands.Call(Commands.PathOf(P3GlobalBattleDatas._puzzleController._puzzleview.gameObject), "OnClicked_NextDungeon", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 15));
				// Start gold plus the floor's gold plus the box's gold, both added only on the way
				// back.
				Assert.Equal(gold + DungeonChanges.RewardGold + DungeonChanges.BoxGold, (int)P3GameMgr.Instance.iGold);
				// The tower opens again, on the next floor.
				Assert.True(Pump(() => P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower, 10));
			});
		}

		[Fact]
		public void GivingUpTheFloorLeavesItAndTheWayBackLeadsToTheMainScene()
		{
			FromStart("giveup", () => {
				EnterFloor(3);

				// The player gives up (DungeonBattleGiveUp): the server's gold stands, then the floor is left (DungeonFloorOut).
				P3GameMgr.Instance.iGold = 0;
				Commands.Call("NewBattleManager", "OnGiveUp", new string[0]);
				Assert.True(Pump(() => (int)P3GameMgr.Instance.iGold == 10000, 5));
				// Leaving the floor is a separate call that follows the give-up's reply.
				Commands.Call("NewBattleManager", "GoToMainScene", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 10));
			});
		}
	}
}
