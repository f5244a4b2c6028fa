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
			Assert.True(P3TableMgr.Instance.InitTablesFromFile());
			// The floor's opening scenario was seen before.
			P3GameMgr.Instance.iLastScenarioPrologue = 1;
			// The battle's bundles as the patch scene leaves them.
			P3BundleMgr.Instance.m_BattleBundle = AssetBundle.CreateFromFile("Battle.assetBundle");
			P3BundleMgr.Instance.m_BGMBundle = AssetBundle.CreateFromFile("BGM.assetBundle");
			P3BundleMgr.Instance.m_SEBundle = AssetBundle.CreateFromFile("SE.assetBundle");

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
			// The board's tile prefab: its scripts come by the prefab rule when the board asks for them.
			logic.tinytileObj = Resources.Load<GameObject>("PuzzleTests/tinytile");
			// The board's tile root sits four levels under the puzzle's UI root (the map
			// backgrounds go to its ancestors).
			Transform parent = puzzleGo.transform;
			foreach (string name in new[] { "UI", "Camera", "Panel", "Board", "TileRoot" })
			{
				GameObject level = new GameObject(name);
				level.transform.parent = parent;
				parent = level.transform;
			}
			logic.tileRoot = parent.gameObject;
			Engine.Wire(logic);
			Engine.Wire(controller);
			Engine.Wire(view);
			puzzleGo.SetActive(true);

			// The floor comes in as BattleNetworkLogic hands it to the board.
			logic.ResDungeonFloorIn(Floor());
			logic.InformDungeonFloorInData(new ClientInformDungeonFloorInData { floor = 1 });
			// The board is built and the floor's entry banner has played: the board takes clicks.
			Assert.True(Engine.RunUntil(() => !controller.clicklock && !view.IsRunning() && !logic.BattleLock, 10f));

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
