using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoreTests
	{
		public CoreTests()
		{
			Engine.Reset();
		}

		[Fact]
		public void TablesFromResourcesGiveAHeroItsStatsAndTheAccountItsLevelUp()
		{
			// The data tables as P3TableMgr reads them from src/Resources/DataTable.
			Assert.True(P3TableMgr.Instance.InitTablesFromFile());
			Assert.True(P3TableMgr.Instance.isLoadSucc);

			// Hero 1: stat row 1 (hp 100, +10 a level), propensity 1 (hp 10, +1), own hp 50 (+5).
			P3Character hero = new P3Character();
			hero.SetNewInfo(1, false);
			Assert.Equal(160, (int)hero.arrCombatStats[(int)eCombatStatType.HP]);
			hero.iLevel = 5;
			hero.UpdateStat();
			Assert.Equal(160 + 4 * 16, (int)hero.arrCombatStats[(int)eCombatStatType.HP]);
			Assert.Equal(35, hero.iMaxLevel + hero.tiCharacterAwaken.awaken_increase_level);

			// User level 1 needs 100 exp: 150 makes level 2 with 50 left, which needs 200.
			P3Account account = new P3Account();
			account.userExp = 150;
			Assert.True(account.LevelUp());
			Assert.Equal(2, (int)account.userLevel);
			Assert.Equal(50, (int)account.userExp);
			Assert.Equal(200, account.GetRequireExpForLevelUp());
			Assert.False(account.LevelUp());
		}

		[Fact]
		public void OptionsSurviveSaveAndLoadThroughPlayerPrefs()
		{
			string dirSaved = Path.Combine(Path.GetTempPath(), "p3core-" + Guid.NewGuid().ToString("N"));
			string dirOther = Path.Combine(Path.GetTempPath(), "p3core-" + Guid.NewGuid().ToString("N"));
			string dirBefore = Engine.PersistentDataPath;
			try
			{
				Engine.PersistentDataPath = dirSaved;
				SystemSettingMgr.Load();
				SystemSettingMgr.bAutoSkill = true;
				SystemSettingMgr.bFPSDown = true;
				SystemSettingMgr.bAlarm_DP = false;
				SystemSettingMgr.language = eP3Language.ja;
				SystemSettingMgr.Save();

				// Another device's preferences: nothing saved, the defaults.
				Engine.PersistentDataPath = dirOther;
				SystemSettingMgr.Load();
				Assert.False(SystemSettingMgr.bAutoSkill);
				Assert.True(SystemSettingMgr.bAlarm_DP);
				Assert.Equal(eP3Language.ko, SystemSettingMgr.language);
				Assert.Equal(60, Application.targetFrameRate);

				// Back on this one: what was set comes back and the FPS option is applied.
				Engine.PersistentDataPath = dirSaved;
				SystemSettingMgr.Load();
				Assert.True(SystemSettingMgr.bAutoSkill);
				Assert.False(SystemSettingMgr.bAlarm_DP);
				Assert.Equal(eP3Language.ja, SystemSettingMgr.language);
				Assert.Equal("ja", SystemSettingMgr.languageISO639_1);
				Assert.Equal(30, Application.targetFrameRate);
			}
			finally
			{
				Engine.PersistentDataPath = dirBefore;
				SystemSettingMgr.Load();
				if (Directory.Exists(dirSaved)) Directory.Delete(dirSaved, true);
				if (Directory.Exists(dirOther)) Directory.Delete(dirOther, true);
			}
		}
	}
}
