using Xunit;

namespace Game.Tests
{
	public class EnumsTests
	{
		[Fact]
		public void GiantBossPhaseStepsFromMinionWaveToBossAndOnToTheNextStage()
		{
			// The server numbers the phases 1 to 10: each stage's minion wave (odd) then its boss.
			P3GaintBossMgr mgr = new P3GaintBossMgr();
			mgr.ResetPhase();
			Assert.Equal(1, mgr.iPhase);
			Assert.True(mgr.IsGiantBossChild());

			mgr.UpdateNextPhase();
			Assert.Equal("Phase1-2", mgr.PhaseString());
			Assert.True(mgr.IsFirstMeetGiantBoss());
			Assert.False(mgr.IsGiantBossChild());

			mgr.UpdateNextPhase();
			Assert.Equal("Phase2-1", mgr.PhaseString());
			Assert.Equal(2, mgr.iPhaseIndex);

			mgr.SetPhaseForServer(10);
			Assert.Equal("Phase5-2", mgr.PhaseString());
			Assert.Equal(5, mgr.iPhaseIndex);
			mgr.UpdateNextPhase();
			Assert.Equal("End", mgr.PhaseString());
		}

		[Fact]
		public void ElementNumbersOfTheTablesPickTheirBattleFrames()
		{
			// Dungeon rows carry elements as numbers: 2 water, 3 tree (Land), 6 light.
			Assert.Equal("battla-02-back1", MapUtil.GetFrameSpriteName(2));
			Assert.Equal("flower", MapUtil.GetFrameSpriteName(3));
			Assert.Equal("battle-06-back1", MapUtil.GetFrameSpriteName(6));
			Assert.Equal("flower", MapUtil.GetFrameSpriteName(0));
		}
	}
}
