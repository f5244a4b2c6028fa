using System;
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.Frames;

namespace Game.Tests
{
	public class BattleTests
	{
		/// <summary>A touch on a monster's tile starts its battle.</summary>
		static void StartBattle(int tile)
		{
			Commands.Click(Commands.PathOf(P3GlobalBattleDatas._puzzlelogic.GetBlock(tile).gameObject));
			Assert.True(Pump(() => NewBattleManager.Instance.IsBattle, 40));
		}

		const string Bottom = "NewBattleManager/uiBattleBottomMgr/aScriptUIBattleHeroMgr";
		const string Top = "PuzzleUI/PuzzleCamera/PuzzleController/_puzzlelogic/goPanel_UI_Battle_Top";

		/// <summary>The damage number the battle shows now (an action text's damage text playing).</summary>
		static string DamageShown()
		{
			foreach (EffectManager text in UnityEngine.Object.FindObjectsOfType<EffectManager>())
				if (text.name == "DamageText" && text.Playing)
					return text.Text;
			return null;
		}

		[Fact]
		public void AHerosSkillClickedHitsTheMonsterWithTheDamageItComputesAndItsCoolTimeShows()
		{
			FromStart("skill", () => {
				EnterFloor(3);
				StartBattle(DungeonChanges.MonsterBlocks[0]);
				NewBattleBase monster = NewBattleManager.Instance.m_EnemyList[0];
				// The first member: its first skill, 베기 (instant damage on an enemy).
				NewBattleBase hero = NewBattleManager.Instance.arrayBattleBaseChars[1];
				Assert.Equal("베기", Commands.Find(Bottom + "[1]/scriptSkillButtonMgr_1/labelSkillName").GetComponent<UILabel>().text);

				Commands.Click(Bottom + "[1]/scriptSkillButtonMgr_1");
				Assert.True(Pump(() => hero.iUsedSkillIndex == 1, 5));
				// Its start sets the slot's cool time from the skill table (5000 ms).
				Assert.Equal(5f, hero.AutoSkillData[1].fSkillCoolTime, 1);
				// The clip's trigger frame makes the skill's damage: the number shown and the monster's HP bar.
				Assert.True(Pump(() => DamageShown() != null, 10));
				Assert.Equal(Math.Abs((int)hero.preCalcDamage).ToString(), DamageShown());
				Assert.True(monster.hp < DungeonChanges.MonsterHp[0]);
				Assert.Equal(Mathf.Clamp01(monster.hp / monster.Stat_HP), NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[1].end_per);
				// The button counts the cool time down in whole seconds.
				UILabel coolTime = Commands.Find(Bottom + "[1]/scriptSkillButtonMgr_1/labelCoolTime").GetComponent<UILabel>();
				Assert.True(Pump(() => coolTime.text != "", 3));
				Assert.Equal(((int)hero.AutoSkillData[1].fSkillCoolTime).ToString(), coolTime.text);
			});
		}

		[Fact]
		public void AutoBattleUsesTheReadySkillByItself()
		{
			FromStart("auto", () => {
				EnterFloor(3);
				Commands.Call(Top, "ClickAutoButton", new string[0]);
				Assert.True(SystemSettingMgr.bAutoSkill);
				Assert.Equal("skill", P3GlobalBattleDatas._puzzlelogic.goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>().buttonAuto.spriteName);

				StartBattle(DungeonChanges.MonsterBlocks[0]);
				NewBattleBase monster = NewBattleManager.Instance.m_EnemyList[0];
				NewBattleBase hero = NewBattleManager.Instance.arrayBattleBaseChars[1];
				// No click: the auto skill reserves the first ready skill of the order (the first member's 베기).
				Assert.True(Pump(() => hero.iUsedSkillIndex == 1, 5));
				Assert.True(Pump(() => DamageShown() != null, 10));
				Assert.Equal(Math.Abs((int)hero.preCalcDamage).ToString(), DamageShown());
			});
		}

		[Fact]
		public void AMonstersTileStartsTheBattleTheHeroesHitsShowTheirDamageKillItAndTheBattleEndsBackOnTheBoard()
		{
			FromStart("battle", () => {
				EnterFloor(3);
				PuzzleLogic logic = P3GlobalBattleDatas._puzzlelogic;
				Assert.Equal(13, logic.naviPos);
				Assert.Equal(30, (int)logic.TotalMoveCounter);

				// Battle speed: the top panel's button doubles it and tells the server (DungeonBattleSpeed).
				Commands.Call(Top, "ClickGameSpeedButton", new string[0]);
				Assert.Equal(eBattleTurboMode.x2, P3GlobalDatas.GetBattleTurboMode());
				Assert.Equal("speedx2", logic.goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>().buttonGameSpeed.spriteName);

				// The monster on block 16 (the server stand-in's weaker one): a touch starts its battle.
				BlockInterface monsterTile = logic.GetBlock(DungeonChanges.MonsterBlocks[0]);
				Assert.True(monsterTile.IsMonster());
				StartBattle(DungeonChanges.MonsterBlocks[0]);
				NewBattleBase monster = NewBattleManager.Instance.m_EnemyList[0];
				Assert.Equal(DungeonChanges.MonsterHp[0], (int)monster.hp);

				// A hero's hit lands on the attack clip's trigger frame: the damage it computed is shown and the HP bar follows.
				Assert.True(Pump(() => DamageShown() != null, 10));
				NewBattleBase attacker = NewBattleManager.Instance._Attacker;
				Assert.True(attacker.IsPlayer());
				Assert.Equal(Math.Abs((int)attacker.preCalcDamage).ToString(), DamageShown());
				Assert.Equal(Mathf.Clamp(DungeonChanges.MonsterHp[0] + (int)attacker.preCalcDamage, -1, DungeonChanges.MonsterHp[0]), (int)monster.hp);
				Assert.Equal(Mathf.Clamp01(monster.hp / monster.Stat_HP), NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[1].end_per);

				// The hits kill it, the party standing.
				Assert.True(Pump(() => NewBattleManager.Instance.m_EnemyLiveList.Count == 0, 30));
				Assert.True(monster.hp <= 0);
				Assert.Equal(Array.FindAll(P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers, m => m != null).Length, NewBattleManager.Instance.m_CharsLiveList.Count);

				// The won battle's end is told to the server (DungeonBattleEnd); the party is back on the board, the monster gone.
				Assert.True(Pump(() => !NewBattleManager.Instance.IsBattle, 10));
				Assert.False(monsterTile.IsMonster());
				Assert.False(NewBattleManager.Instance.IsBattleStart);
			});
		}

		[Fact]
		public void TheBattleTipForThePartyShowsItsBattleTipRow()
		{
			FromStart("tip", () => {
				EnterFloor(3);
				StartBattle(DungeonChanges.MonsterBlocks[0]);
				// The tip of the battle's result screen (shown with a lost battle) picks its row by the party.
				UIBattleRewardMgr result = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
				Commands.Call(Commands.PathOf(result.battleTipRoot.gameObject), "BattleTipOn", new[] { "True" });
				string title = result.battleTipRoot.label_tip_title.text;
				P3TIBattleTip tip = null;
				for (int index = 1; index <= P3TableMgr.Instance.GetCount(eTableType.BattleTip); index++)
				{
					P3TIBattleTip row = (P3TIBattleTip)P3TableMgr.Instance.GetData(eTableType.BattleTip, index);
					if (row.title == title)
						tip = row;
				}
				Assert.NotNull(tip);
				Assert.Equal(tip.description1 + "\n\n" + tip.description2, result.battleTipRoot.label_tip_message.text);
			});
		}

		[Fact]
		public void TheTowersSimulationOfAClearedFloorWithABoughtTicketShowsItsWonResult()
		{
			FromStart("simulation", () => {
				// A ticket bought in the shop (three for ten jewels).
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Shop", new string[0]);
				Commands.Call("MainSceneMgr/aGoPanels[13]", "OnClicked_TabButton02", new string[0]);
				Pump(() => false, 1);
				Commands.Call("MainSceneMgr/aGoPanels[13]/goGrid/ShopListObj003_5", "OnClicked_Button", new string[0]);
				Pump(() => false, 1);
				Commands.Click("MainSceneMgr/aGoPanels[13]/scriptShopMessageMgr/btnModeBuy_Ok");
				Assert.True(Pump(() => (int)P3GameMgr.Instance.iBattleSimulationTicket == 3, 5));

				// The tower's simulation switched on, then a cleared floor's simulation (Simulation request).
				Commands.Call("MainSceneMgr", "OnClicked_MenuButton_Tower", new string[0]);
				Assert.True(Pump(() => P3GameMgr.Instance.floorClearMissionMgr.bReceivedElementFloorList, 10));
				Pump(() => false, 3);
				Commands.Call("MainSceneMgr/aGoPanels[3]", "OnClicked_ButtonBattleSimulation", new string[0]);
				Assert.True(P3GlobalDatas.bUsingBattleSimulation);
				Assert.Equal("3", Commands.Find("MainSceneMgr/aGoPanels[3]/labelBattleSimulationKey01").GetComponent<UILabel>().text);
				Commands.Call("MainSceneMgr/aGoPanels[3]/FloorObj002_002", "OnClicked_BattleSimulation", new string[0]);

				UIBattleSimulationMgr simulation = P3GlobalDatas.scriptPanelTowerMgr.scriptUIBattleSimulationMgr;
				Assert.True(Pump(() => simulation.gameObject.activeSelf, 5));
				// The server won it: the result shows the reward part, not the defeat.
				UIBattleSimulationResultMgr result = simulation.scriptUIBattleSimulationResultMgr;
				Assert.True(Pump(() => result.label_total_exp.text == "[c][ff0000]빠른진행에서는 영웅 경험치를 얻을 수 없습니다.[-][/c]", 5));
				Assert.True(result.goRewardOnlyRoot.activeSelf);
				Assert.False(result.goDefeatOnlyRoot.activeSelf);
			});
		}
	}
}
