using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class EventTests
	{
		static void Call(string path, string method)
		{
			Commands.Call(path, method, new string[0]);
			Pump(() => false, 1);
		}

		[Fact]
		public void TheCastleAttackFightsTheDefendersSecondGuardLineToItsResult()
		{
			FromStart("event-castle", () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { eMainMode.Castle.ToString() });
				Pump(() => false, 3);
				Call("MainSceneMgr/aGoPanels[26]", "OnClickAttackReady");
				Call("MainSceneMgr/aGoPanels[27]", "OnClicked_Search");
				Call("MainSceneMgr/aGoPanels[27]", "OnClicked_Matching");
				Assert.True(Pump(() => Application.loadedLevelName == "CastleScene", 10));
				Assert.True(Pump(() => !string.IsNullOrEmpty(Label("PanelCastleResultMgr/labelPVPResultTotalWinLose")), 90));
				// The first line beaten, the second came (NextDevilCastleEnemyState) and was beaten too.
				Assert.Equal(2, P3GameMgr.Instance.devilCastleMgr.GetCurEnemyState());
				Assert.Equal("[c][00ff00]1승 [ff0000]0패 [00ffff][-][/c]", Label("PanelCastleResultMgr/labelPVPResultTotalWinLose"));
			});
		}
	}
}
