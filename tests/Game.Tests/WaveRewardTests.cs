using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class WaveRewardTests
	{
		const string Wave = "MainSceneMgr/aGoPanels[30]";
		const string List = "MainSceneMgr/aGoPanels[25]/scriptScrollViewForWave/item index:";

		/// <summary>
		/// The wave panel's reward list shows each wave row's drop groups (ItemDrop), and the result of both
		/// waves shows the gold of the last wave's group.
		/// </summary>
		[Fact]
		public void WaveRewardListAndResultShowTheDropGroupsOfTheWaveRows()
		{
			FromStart("waverewards", () =>
			{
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
			});
		}
	}
}
