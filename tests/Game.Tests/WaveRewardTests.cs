using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class WaveRewardTests
	{
		static string Label(string path)
		{
			GameObject go = Commands.Find(path);
			return go == null ? null : go.GetComponent<UILabel>().text;
		}

		const string Wave = "MainSceneMgr/aGoPanels[30]";
		const string List = "MainSceneMgr/aGoPanels[25]/scriptScrollViewForWave/item index:";

		/// <summary>
		/// The wave panel's reward list shows each wave row's drop groups (ItemDrop), and the result of both
		/// waves shows the gold of the last wave's group.
		/// </summary>
		[Fact]
		public void WaveRewardListAndResultShowTheDropGroupsOfTheWaveRows()
		{
			string saved = Engine.PersistentDataPath;
			Engine.PersistentDataPath = System.IO.Path.Combine(saved, "waverewards");
			if (System.IO.Directory.Exists(Engine.PersistentDataPath))
				System.IO.Directory.Delete(Engine.PersistentDataPath, true);
			Engine.Reset();
			P3PrefabMemoryPoolMgr.Instance.Init();
			Program.StartServer();
			try
			{
				GameServerHost.Account.Set("tutorial_flag", (int)eTutorialType._End);
				Scenes.Install();
				Engine.LoadScene("SplashScene");
				Assert.True(Pump(() => PanelBorderMgr.Instance.goMessage.activeSelf, 10));
				Commands.Call("PanelBorderMgr", "OnClicked_MessageOk", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "MainScene_New", 30));
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr/aGoPanels[1]", "ChangeCurrentParty", new[] { "1", "True" });
				Pump(() => false, 1);
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "Wave" });
				Pump(() => false, 3);
				Commands.Call(Wave, "OnClicked_ViewReward", new string[0]);
				Assert.True(Pump(() => Label(List + "1/aScriptUIBattleRewardListObjMgr[1]/labelGold") == "200", 5));
				Assert.Equal("100", Label(List + "0/aScriptUIBattleRewardListObjMgr[1]/labelGold"));
				Assert.Equal("5", Label(List + "0/aScriptUIBattleRewardListObjMgr[2]/labelJewel"));

				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "Wave" });
				Pump(() => false, 3);
				Commands.Call(Wave, "OnClicked_Ok", new string[0]);
				Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
				Commands.Call("MainSceneMgr/aGoPanels[" + (int)eMainMode.BattleReady + "]", "OnClicked_BattleGo", new string[0]);
				Assert.True(Pump(() => Application.loadedLevelName == "WaveScene", 10));
				Assert.True(Pump(() => Label("NewBattleManager/rewardItemMgrForWave/go_UIReward/BattleRewardBox_001/prefBattleRewardListObj(Clone)/labelGold") == "200", 80));
			}
			finally
			{
				PatchServer.Stop();
				GameServerHost.Stop();
				Engine.PersistentDataPath = saved;
			}
		}
	}
}
