/*
 * Two tests that start the game from their own folder through FromStart, drive the main scene by
 * calling its handlers by path, and check what labels and markers show once frames have run. The
 * giant boss test fights until the result reads HP 0 and then reads its title and reward texts.
 * The language test switches the option panel to English and back, catching console output to see
 * which data tables were loaded.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	/// Jobs that rest on values the scenes' art holds: the giant boss scene's result, the main menu beside the option.
	public class SceneValueTests
	{
		[Fact]
		public void GiantBossResultShowsTheGiantBossTextsInItsOwnMode()
		{
			FromStart("giantresult", () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "GiantBoss" });
				// The condition never holds, so this only lets three seconds of frames pass before
				// the panel's OK handler is called.
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr/aGoPanels[29]", "OnClicked_Ok", new string[0]);
				Pump(() => PanelBorderMgr.Instance.IsInputAble(), 5);
				Commands.Call("MainSceneMgr/aGoPanels[4]", "OnClicked_BattleGo", new string[0]);
				Assert.True(Pump(() => Label("SuperBossBase/ui_super_boss_result/labelBossHP") == "HP 0", 90));
				Assert.Equal("거대보스를 퇴치했습니다!", Label("SuperBossBase/ui_super_boss_result/labelBossResultTitle"));
				Assert.Equal("보상은 시즌이 종료될 때까지 퇴치된 거대보스의 레벨에 맞춰서 지급됩니다.", Label("SuperBossBase/ui_super_boss_result/labelGiantWintext"));
			});
		}

		[Fact]
		public void LanguageChangeReloadsTheTablesAndMovesTheMarkerThenBackToKorean()
		{
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			FromStart("language", () =>
			{
				Commands.Call("MainSceneMgr", "ProcMenuButton", new[] { "Option" });
				Pump(() => false, 2);
				PanelOptionMgr option = P3GlobalDatas.scriptMainSceneMgr.aGoPanels[(int)eMainMode.Option].GetComponent<PanelOptionMgr>();
				// Output is caught only around the two language clicks and is put back in finally,
				// even when an assertion throws, so the table-load lines checked after FromStart
				// come from these switches.
				Console.SetOut(log);
				try
				{
					Commands.Call("MainSceneMgr/aGoPanels[20]", "OnClicked_Language_en", new string[0]);
					Assert.Equal(option.aSpriteLanguageButton[(int)eP3Language.en].transform.position, option.spriteLanguageSelected.transform.position);
					Commands.Call("MainSceneMgr/aGoPanels[20]", "OnClicked_Language_ko", new string[0]);
					Assert.Equal(option.aSpriteLanguageButton[(int)eP3Language.ko].transform.position, option.spriteLanguageSelected.transform.position);
				}
				finally
				{
					Console.SetOut(console);
				}
			});
			Assert.Contains("Load DataTable LS42.BattleTip 42_en", log.ToString());
			Assert.Contains("Load DataTable LS42.BattleTip 42_ko", log.ToString());
			Assert.DoesNotContain("[Exception]", log.ToString());
		}
	}
}
