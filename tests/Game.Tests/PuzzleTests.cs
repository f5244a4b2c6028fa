using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PuzzleTests
	{
		const int Start = 13;	// column 1, row 1 of the 12-wide board

		public PuzzleTests()
		{
			Engine.Reset();
		}

		// A board tile prefab: the tile component and its ground, footprint and arrow parts.
		static GameObject TilePrefab()
		{
			GameObject prefab = Resources.Load<GameObject>("PuzzleTests/tinytile");
			if (prefab.GetComponent<BlockInterface>() == null)
				prefab.AddComponent<BlockInterface>();
			return prefab;
		}

		// One floor as the server's floor-in reply gives it: plain closed tiles, the start tile.
		static ClientResDungeonFloorIn Floor()
		{
			ClientResDungeonFloorIn res = new ClientResDungeonFloorIn();
			for (int i = 0; i < 72; i++)
			{
				dralelor.BlockInfo block = new dralelor.BlockInfo();
				block.bit_flag = i == Start ? (int)dralelor.eBlockBit._START : 0;
				res.block.Add(block);
			}
			res.map_id = 1;
			return res;
		}

		[Fact]
		public void OneMoveOpensTheNextTileAndSpendsAStepTheBattleReads()
		{
			P3GlobalDatas.bUseServer = false;
			P3GlobalDatas.bPuzzleObjectPool = false;
			P3GlobalDatas.bDungeonNaviOpen = true;
			P3GlobalDatas.Use8Path = false;

			// The battle scene's manager (its battle loop idle: the board takes clicks).
			GameObject battleGo = new GameObject("NewBattleManager");
			battleGo.SetActive(false);
			NewBattleManager battle = Engine.Wire(battleGo.AddComponent<NewBattleManager>());
			battle.enabled = false;
			battleGo.SetActive(true);

			// The puzzle as the scene holds it: the controller with its logic and view.
			GameObject puzzleGo = new GameObject("Puzzle");
			puzzleGo.SetActive(false);
			PuzzleLogic logic = puzzleGo.AddComponent<PuzzleLogic>();
			PuzzleView2 view = puzzleGo.AddComponent<PuzzleView2>();
			PuzzleController controller = puzzleGo.AddComponent<PuzzleController>();
			controller._puzzlelogic = logic;
			controller._puzzleview = view;
			logic.navi_tile = new GameObject("navi_tile");
			new GameObject("StandingCharacter").transform.parent = logic.navi_tile.transform;
			logic.navi_tile.transform.parent = puzzleGo.transform;
			logic.tinytileObj = TilePrefab();
			Engine.Wire(logic);
			Engine.Wire(controller);
			Engine.Wire(view);
			Engine.Wire(logic.goPanel_UI_Battle_Bottom.AddComponent<PanelUIBattleBottomMgr>());
			Engine.Wire(logic.TileBackground.AddComponent<TileBackMgr>());
			puzzleGo.SetActive(true);

			// The floor comes in as BattleNetworkLogic hands it to the board.
			logic.ResDungeonFloorIn(Floor());
			logic.InformDungeonFloorInData(new ClientInformDungeonFloorInData { floor = 1 });
			Assert.True(Engine.RunUntil(() => !controller.clicklock && !view.IsRunning(), 10f));

			BlockInterface next = logic.GetBlock(Start + 1);
			Assert.True(next.IsTile());
			int moves = logic.MoveCount;
			int steps = logic.TotalMoveCounter;

			// The player's move: the tile's click as BlockInterface sends it.
			controller.OnPuzzleClick(next.gameObject);
			Assert.True(Engine.RunUntil(() => !view.IsRunning(), 10f));
			Engine.RunFor(1f);

			// The tile was opened and the hero stands on it.
			Assert.True(next.IsOpenTile());
			Assert.Equal(Start + 1, logic.naviPos);
			Assert.Equal(moves - 1, logic.MoveCount);
			// One new tile walked: one step of the floor's budget, the count the battle reports.
			Assert.Equal(steps - 1, (int)P3GlobalBattleDatas._puzzlelogic.TotalMoveCounter);
		}
	}
}
