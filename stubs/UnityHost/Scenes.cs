// The start's scene table: the scenes are art and are not written; for each scene name the game loads,
// the host creates the game's manager component(s) at its root, as the scene would hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// The battle manager reads its scene kind from its child SceneDefine.
	static readonly string[] Battle = { "SystemMsgMgr", "ActionTextMgr", "NewBattleManager/SceneDefine:BattleSceneDefine", "NewBattleManager" };

	public static readonly Dictionary<string, string[]> Managers = new Dictionary<string, string[]>
	{
		{ "SplashScene", new[] { "P3SDKInitMgr", "PanelBorderMgr", "SplashSceneMgr" } },
		{ "LoginScene", new[] { "SystemMsgMgr", "LoginSceneMgr" } },
		{ "ScenarioSceneMgr", new[] { "PanelBorderMgr", "ScenarioSceneMgr" } },
		{ "MainScene_New", new[] { "SystemMsgMgr", "UIMainTopInfoMgr", "UIMainRoomTopInfoMgr", "UIUserInfoMgr", "UIPartyMgr", "MainSceneEffectMgr", "MainSceneMgr", "MainSceneMgr/goPanelMainMenu:PanelMenuMgr" } },
		{ "DungeonTacticsScene", new[] { "SystemMsgMgr", "ActionTextMgr", "StageController", "NewBattleManager/SceneDefine:BattleSceneDefine", "NewBattleManager", "PuzzleUI/PuzzleCamera/PuzzleController" } },
		{ "WaveScene", Battle },
		{ "GaintBossScene", Battle.Concat(new[] { "SuperBossBase" }).ToArray() },
		{ "SuperBossScene", Battle.Concat(new[] { "SuperBossBase" }).ToArray() },
		{ "PvPScene", Battle },
		{ "CastleScene", Battle.Concat(new[] { "PanelCastleResultMgr" }).ToArray() },
		{ "TestHeroSwapTexture", new[] { "TestHeroSwapTextureMgr" } },
		{ "TestMonsterSwapTexture", new[] { "TestMonsterSwapTextureMgr" } },
		{ "PatchSceneMgr", new[] { "SystemMsgMgr", "PatchSceneMgr" } },
		{ "Login", new[] { "Login" } },
		{ "GameMain", new[] { "GameMain", "GameMain/PlayersRoot:PlayersManager", "GameMain/FloorsRoot:FloorsManager", "GameMain/MonstersRoot:MonstersManager" } },
		{ "TestSceneMgr", new[] { "TestSceneMgr" } },
		{ "TestNGUI", new[] { "TestNGUI" } },
		{ "TestPatchMgr", new[] { "TestPatchMgr" } },
		{ "ScenarioTestMgr", new[] { "ScenarioTestMgr" } },
		{ "LetterTest", new[] { "LetterTest" } },
		{ "TestUITextureTester", new[] { "TestUITextureTester" } },
	};

	/// Points the engine's scene loading at this table.
	public static void Install()
	{
		Engine.SceneLoader = Load;
		Engine.LayOut = LayOut;
		Engine.Dress = DressPrefab;
	}

	/// The scripts that a prefab's art holds and that no code asks for (only its buttons call them).
	static readonly Dictionary<string, Type[]> PrefabScripts = new Dictionary<string, Type[]> {
		{ "System/prefSystemMsgRecvCastLvUp", new[] { typeof(SystemMsgRecvCastleLvUp) } },
		{ "System/prefP3AdvEngineMgr", new[] { typeof(P3AdvScenarioRecvMsg) } },
	};

	static void DressPrefab(string path, GameObject prefab)
	{
		Type[] scripts;
		if (PrefabScripts.TryGetValue(path, out scripts))
			foreach (Type script in scripts)
				Engine.Wire(prefab.AddComponent(script));
	}

	/// What the art of a scene or prefab holds for a script put on a placeholder and that the code
	/// takes as given: the party bars' pages in a grid centred in their scroll view (the pages'
	/// paths pass through scroll view and grid); a list's cell size, columns and clip (one column of
	/// 100-high rows, ten to its clip), without which a UIScrollViewInfinite shows no row; the hero
	/// panel's parts showing their hero in the panel's own hero view.
	static void LayOut(Component c)
	{
		UIPartyMgr bar = c as UIPartyMgr;
		if (bar != null)
		{
			PartyPages(bar.scriptUIDraggablePanel, bar.goGrid, bar.aScriptPartyInfoMgr);
			UICenterOnChild2 center = bar.goGrid.AddComponent<UICenterOnChild2>();
			center.eventReceiver = bar.gameObject;
			UnityEngine.Object.Destroy(bar.scriptUICenterOnChild.gameObject);
			bar.scriptUICenterOnChild = center;
		}
		PanelMainRoomMgr room = c as PanelMainRoomMgr;
		if (room != null)
		{
			PartyPages(room.scriptUIScrollPanel, room.goPartyListGrid, room.aScriptUIMainPartyListObjMgr);
			UnityEngine.Object.Destroy(room.scriptUICenterOnChild.gameObject);
			room.scriptUICenterOnChild = room.goPartyListGrid.AddComponent<UICenterOnChild>();
		}
		// The event banners: copies of their template in the grid that the banner scroll view moves.
		PanelEventMgr events = c as PanelEventMgr;
		if (events != null)
		{
			events.scriptGridEvent.transform.SetParent(events.scriptScrollView.transform, false);
			events.goEventObj001.transform.SetParent(events.scriptGridEvent.transform, false);
		}
		UIScrollViewInfinite list = c as UIScrollViewInfinite;
		if (list != null)
		{
			list.gridArrangement = UIGrid.Arrangement.Vertical;
			list.columnLimit = 1;
			list.cellWidth = 100f;
			list.cellHeight = 100f;
			list.panel.baseClipRegion = new Vector4(0f, 0f, 100f, 1000f);
		}
		// An event attendance day's reward icons: one for a lone reward, four for more.
		// An attendance week's seven days, a day's three reward steps.
		AttendanceWeekMgr week = c as AttendanceWeekMgr;
		if (week != null)
		{
			week.attendance_days = new AttendanceDayMgr[7];
			Engine.Wire(week);
		}
		AttendanceDayMgr day = c as AttendanceDayMgr;
		if (day != null)
		{
			day.reward_steps = new UIFloorMissionIconMgr[3];
			Engine.Wire(day);
		}
		UIEventItemListObjMgr eventDay = c as UIEventItemListObjMgr;
		if (eventDay != null)
		{
			eventDay.rewardIcon = new UIBattleRewardListObjMgr[5];
			Engine.Wire(eventDay);
		}
		// A battle reward's boxes past the template (slot 0) are copies of it the code makes as they fill.
		UIBattleRewardMgr reward = c as UIBattleRewardMgr;
		if (reward != null)
		{
			foreach (UIBattleRewardBoxMgr[] boxes in new[] { reward.aScriptBattleRewardBoxMgr, reward.aScriptBattleRewardBoxListMgr })
			{
				for (int i = 1; i < boxes.Length; i++)
				{
					UnityEngine.Object.Destroy(boxes[i].gameObject);
					boxes[i] = null;
				}
			}
		}
		System.Reflection.FieldInfo heroView = c.GetType().GetField("scriptHeroInfoMgr");
		PanelMainHeroMgr heroPanel = c.transform.parent != null ? c.transform.parent.gameObject.GetComponents<PanelMainHeroMgr>().FirstOrDefault() : null;
		if (heroView != null && heroPanel != null && !(c is PanelMainHeroMgr))
		{
			heroView.SetValue(c, heroPanel.scriptHeroInfoMgr);
		}
		// An enchant stone's button picks its stone in the enchant part.
		UIEnchantStoneButtonMgr stone = c.transform.parent != null ? c.transform.parent.gameObject.GetComponents<UIEnchantStoneButtonMgr>().FirstOrDefault() : null;
		UIHeroEnchantMgr enchant = stone != null && stone.transform.parent != null ? stone.transform.parent.gameObject.GetComponents<UIHeroEnchantMgr>().FirstOrDefault() : null;
		if (c is UIButton && enchant != null)
		{
			((UIButton)c).onClick.Add(new EventDelegate(() => enchant.OnClicked_HeroEnchantStone(stone.tiCharacterEnchant)));
		}
		// The hero panel parts' effects report back to the part that holds them.
		if (c is MainHeroExpComposeEffectMgr)
		{
			((MainHeroExpComposeEffectMgr)c).goPanelMainHeroExpCompose = c.transform.parent.gameObject;
		}
		if (c is MainHeroEvolutionEffectMgr)
		{
			((MainHeroEvolutionEffectMgr)c).goPanelMainHeroEvolution = c.transform.parent.gameObject;
		}
		// The wanted intro sits on the wanted panel's own object (its tweens call back the panel there),
		// its title, reward and monster slots in the panel's child group wanted_enemy_party.
		UIPanelWantedMgr wanted = c as UIPanelWantedMgr;
		if (wanted != null)
		{
			UIWantedIntro group = wanted.wanted_enemy_party;
			wanted.wanted_enemy_party = wanted.GetComponent<UIWantedIntro>();
			wanted.wanted_enemy_party.labelPartyName = group.labelPartyName;
			wanted.wanted_enemy_party.labelReward = group.labelReward;
			wanted.wanted_enemy_party.labelRewardTitle = group.labelRewardTitle;
			wanted.wanted_enemy_party.aScriptUIMainRoomHeroMgrs = group.aScriptUIMainRoomHeroMgrs;
			UnityEngine.Object.Destroy(group);
		}
		// The summon panel's parts of each event summon kind, 1 to 3 (0 unused).
		PanelHeroSummonMgr summon = c as PanelHeroSummonMgr;
		if (summon != null)
		{
			summon.goRootEvents = new GameObject[4];
			summon.textureTop = new UITexture[4];
			summon.textureMiddle = new UITexture[4];
			summon.textureBottom = new UITexture[4];
			summon.textureSummonBtn1 = new UITexture[4];
			summon.textureSummonBtn2 = new UITexture[4];
			summon.lableEventTime = new UILabel[4];
			summon.lableSummonLimit = new UILabel[4];
			summon.lableRepeatLimit = new UILabel[4];
			summon.labelResetTime = new UILabel[4];
			Engine.Wire(summon);
		}
		// A monster slot's grade stars, 1 to 6 (0 unused).
		UISingleMonsterMgr monsterSlot = c as UISingleMonsterMgr;
		if (monsterSlot != null)
		{
			monsterSlot.goGradeStars = new GameObject[7];
			Engine.Wire(monsterSlot);
		}
		// The boss result's reward boxes: slot 0 holds the template box, the others are made from it as rewards come.
		UIBattleSuperBossResultMgr bossResult = c as UIBattleSuperBossResultMgr;
		if (bossResult != null)
		{
			foreach (UIBattleRewardBoxMgr box in bossResult.aScriptBattleRewardBoxMgr.Concat(bossResult.aScriptBattleRewardBoxListMgr))
				if (box != null)
					UnityEngine.Object.Destroy(box.gameObject);
			bossResult.aScriptBattleRewardBoxMgr = new UIBattleRewardBoxMgr[11];
			bossResult.aScriptBattleRewardBoxMgr[0] = bossResult.goBattleRewardBox000.GetComponent<UIBattleRewardBoxMgr>();
			bossResult.aScriptBattleRewardBoxListMgr = new UIBattleRewardBoxMgr[11];
			bossResult.aScriptBattleRewardBoxListMgr[0] = bossResult.goBattleRewardBoxList000.GetComponent<UIBattleRewardBoxMgr>();
			// The giant boss scene's result is in its giant mode.
			bossResult.IsGiantMode = Application.loadedLevelName == "GaintBossScene";
		}
		// The splash's two textures, faded in and out one after the other.
		SplashSceneMgr splash = c as SplashSceneMgr;
		if (splash != null)
		{
			splash.aTextureSplash = new UITexture[2];
			Engine.Wire(splash);
		}
		// The main menu's buttons from 1 (0 unused), each with its mode, name and badge.
		PanelMenuMgr menu = c as PanelMenuMgr;
		if (menu != null)
		{
			menu.aMainModeForButtons = new[] { eMainMode._End, eMainMode.Room, eMainMode.Tower, eMainMode.HeroAndBag, eMainMode.HeroSummon, eMainMode.Shop, eMainMode.SuperBoss, eMainMode.PVP };
			menu.aGoButtons = new GameObject[8];
			menu.aGoNew = new GameObject[8];
			menu.aLabelNew = new UILabel[8];
			menu.aLabelName = new UILabel[8];
			Engine.Wire(menu);
		}
		// The option panel's language buttons stand in a row; the option and alarm panels' ON and OFF
		// toggles of one setting are one group.
		PanelOptionMgr option = c as PanelOptionMgr;
		if (option != null)
		{
			for (int i = 0; i < option.aSpriteLanguageButton.Length; i++)
				option.aSpriteLanguageButton[i].transform.localPosition = new Vector3(i * 100f, 0f, 0f);
		}
		if (c is PanelOptionMgr || c is PanelAlarmOptionMgr)
		{
			foreach (System.Reflection.FieldInfo on in c.GetType().GetFields().Where(f => f.Name.EndsWith("_ON")))
			{
				UIToggle toggleOn = (UIToggle)on.GetValue(c);
				toggleOn.group = toggleOn.GetInstanceID();
				((UIToggle)c.GetType().GetField(on.Name.Replace("_ON", "_OFF")).GetValue(c)).group = toggleOn.group;
			}
		}
		// The scenario test scene's scenario assets: those the main scene loads from the Scenario bundle, by their names;
		// no engine of its own in the scene (the game's shared engine plays).
		ScenarioTestMgr scenarioTest = c as ScenarioTestMgr;
		if (scenarioTest != null)
		{
			UnityEngine.Object.DestroyImmediate(scenarioTest.advEngineMgr.gameObject);
			scenarioTest.advEngineMgr = null;
			scenarioTest.advSettingDataManager = Resources.Load<Utage.AdvSettingDataManager>("Scenario_JP Setting");
			scenarioTest.aAdvScenarioDataExported = new[] { Resources.Load<Utage.AdvScenarioDataExported>("Scenario_JP"), Resources.Load<Utage.AdvScenarioDataExported>("Scenario_JP_Event") };
		}
		// A speech balloon's stretchable frame: its nine slices and its arrow (the code's BackSlice order).
		NewSpeechBalloons balloon = c as NewSpeechBalloons;
		if (balloon != null)
		{
			balloon.m_backSprite = new UISprite[10];
			Engine.Wire(balloon);
		}
		// A texture's art holds a blank texture until the code loads one.
		UITexture texture = c as UITexture;
		if (texture != null)
		{
			texture.mainTexture = new Texture2D(2, 2);
		}
		// The PvP result's party shows its heroes without the formation mark.
		UIMainRoomHeroMgr resultHero = c as UIMainRoomHeroMgr;
		Transform resultParty = resultHero != null ? resultHero.transform.parent : null;
		if (resultParty != null && resultParty.parent != null && resultParty.parent.gameObject.GetComponents<PanelPVPResultMgr>().Length > 0)
		{
			UnityEngine.Object.Destroy(resultHero.spriteFormation.gameObject);
			UnityEngine.Object.Destroy(resultHero.labelFormation.gameObject);
			resultHero.spriteFormation = null;
			resultHero.labelFormation = null;
		}
		// The battle's skill-clicked fighters: none in the art (a skill button's click sets them).
		NewBattleManager battle = c as NewBattleManager;
		if (battle != null)
		{
			battle.NowSkillClickedChar = null;
			battle.PastSkillClickedChar = null;
		}
		// The scenario engine (made once from its prefab, kept through the scenes) keeps its booted engine for later plays.
		P3AdvEngineMgr advEngineMgr = c as P3AdvEngineMgr;
		if (advEngineMgr != null)
		{
			advEngineMgr.destroyAfterPlay = false;
		}
		// The tower's areas: the area grid in the scroll view that moves it.
		PanelTower2Mgr tower = c as PanelTower2Mgr;
		if (tower != null)
		{
			tower.scriptGridArea.transform.SetParent(tower.scriptScrollViewArea.transform, false);
		}
		// The scenario viewer's areas: the same, its area grid in the scroll view that moves it.
		PanelScenarioViewerMgr viewer = c as PanelScenarioViewerMgr;
		if (viewer != null)
		{
			viewer.scriptGridArea.transform.SetParent(viewer.scriptScrollViewArea.transform, false);
		}
		// The dungeon's battle top bar is the puzzle's own (the puzzle logic's goPanel_UI_Battle_Top), none of the battle manager's.
		if (battle != null && Application.loadedLevelName == "DungeonTacticsScene")
		{
			UnityEngine.Object.DestroyImmediate(battle.panel_battle_top_mgr.gameObject);
			battle.panel_battle_top_mgr = null;
		}
		// A message panel's windows are prefabs of their own, wired whole however deep the panel sits.
		if (c.transform.parent != null && c.transform.parent.gameObject.GetComponents<SystemMessagePanelMgr>().Length > 0)
		{
			Engine.Wire(c);
		}
	}

	/// A party bar's pages, one clipped scroll view wide, in the grid that the bar's scroll view
	/// moves and that centres on one of them.
	static void PartyPages(UIScrollView scrollView, GameObject grid, Component[] pages)
	{
		UIPanel panel = scrollView.GetComponent<UIPanel>();
		panel.clipping = UIPanel.Clipping.SoftClip;
		grid.transform.SetParent(scrollView.transform, false);
		grid.GetComponent<UIGrid>().cellWidth = panel.baseClipRegion.z;
		foreach (Component page in pages)
		{
			if (page != null)
			{
				page.transform.SetParent(grid.transform, false);
			}
		}
	}

	/// Creates the scene's managers: each on a root object named after it, its serialized references
	/// wired with placeholders before Awake runs. A manager whose class is not in the build is skipped.
	public static bool Load(string sceneName)
	{
		string[] names;
		if (!Managers.TryGetValue(sceneName, out names))
		{
			Debug.LogError("Unknown scene: " + sceneName);
			return false;
		}
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		foreach (string entry in names)
		{
			// "Parent/Child/Manager": the manager sits under objects of those names (one made
			// before is reused); "Name:Manager" names its object other than after its class.
			string[] levels = entry.Split('/');
			string[] last = levels[levels.Length - 1].Split(':');
			string name = last[last.Length - 1];
			Type type = typeof(PanelBorderMgr).Assembly.GetType(name);
			if (type == null)
			{
				Debug.LogWarning("Scene " + sceneName + ": " + name + " is not in the build");
				continue;
			}
			levels[levels.Length - 1] = last[0];
			GameObject go = null;
			string path = "";
			foreach (string level in levels)
			{
				path += "/" + level;
				GameObject next;
				if (!made.TryGetValue(path, out next))
				{
					// An object a manager made before is reused (the main menu on the main scene's menu object).
					Transform child = go != null ? go.transform.Find(level) : null;
					next = child != null ? child.gameObject : new GameObject(level);
					next.transform.parent = go != null ? go.transform : null;
					made[path] = next;
				}
				go = next;
			}
			go.SetActive(false);
			Component manager = go.AddComponent(type);
			Engine.Wire(manager);
			// The protocol test client's server setting, as its scene holds it: the server stand-in.
			if (manager is Login)
			{
				((Login)manager).ServerAddress = P3NetworkMgr.serverAddress;
				((Login)manager).ApplicationName = P3NetworkMgr.applicationName;
			}
			LayOut(manager);
			go.SetActive(true);
		}
		return true;
	}
}
